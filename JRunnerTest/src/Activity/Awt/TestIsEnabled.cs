/*
 * Checks that IsEnabled reports the enabled state of two buttons in the AWT main frame. The
 * ResetTest override runs the base reset and then pushes the fifth Button. The test then queries
 * the fifth Button, expecting it enabled, and the sixth, expecting it disabled. Both queries must
 * report success.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt
{
  [TestFixture]
  public class TestIsEnabled : AwtTestBase
  {
    public TestIsEnabled()
    {
    }

    protected override void ResetTest()
    {
      base.ResetTest();

      PushButton pushButton = new PushButton();
      pushButton.ActivityParameters.ProcessID.Set(Process.Id);
      pushButton.ActivityParameters.WindowTitle.Set("Main Frame");
      pushButton.ActivityParameters.WindowClass.Set("awt.MainFrame");
      pushButton.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Button'][5]");
      pushButton.Execute();
    }

    [Test]
    public void Test()
    {
      ResetTest();

      IsEnabled isEnabled = new IsEnabled();
      isEnabled.ActivityParameters.ProcessID.Set(Process.Id);
      isEnabled.ActivityParameters.WindowTitle.Set("Main Frame");
      isEnabled.ActivityParameters.WindowClass.Set("awt.MainFrame");
      isEnabled.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Button'][5]");

      PropertyBag outputBag = isEnabled.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      // Read only after success is asserted, so a false value here reflects the button's state
      // rather than a failed lookup.
      bool mayBeEnabled = outputBag.GetBoolValue("isEnabled");
      Assert.IsTrue(mayBeEnabled);
      
      // A new activity is built for the second query. The only parameter that changes is the XPath
      // position, from Button[5] to Button[6].
      isEnabled = new IsEnabled();
      isEnabled.ActivityParameters.ProcessID.Set(Process.Id);
      isEnabled.ActivityParameters.WindowTitle.Set("Main Frame");
      isEnabled.ActivityParameters.WindowClass.Set("awt.MainFrame");
      isEnabled.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Button'][6]");

      outputBag = isEnabled.Execute();
      success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      mayBeEnabled = outputBag.GetBoolValue("isEnabled");
      // The sixth Button is expected to be disabled after ResetTest pushed the fifth.
      Assert.IsFalse(mayBeEnabled);
    }
  }
}
