/*
 * Checks that PushButton can click the fifth Button of the AWT main frame after ResetTest,
 * asserting only the success flag in the output bag.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt
{
  [TestFixture]
  public class TestPushButton : AwtTestBase
  {
    public TestPushButton()
    {
    }

    [Test]
    public void Test()
    {
      ResetTest();

      PushButton pushButton = new PushButton();
      pushButton.ActivityParameters.ProcessID.Set(Process.Id);
      pushButton.ActivityParameters.WindowTitle.Set("Main Frame");
      pushButton.ActivityParameters.WindowClass.Set("awt.MainFrame");
      pushButton.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Button'][5]");

      // No other output is read, so only a false or missing success fails this test.
      PropertyBag outputBag = pushButton.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }
  }
}
