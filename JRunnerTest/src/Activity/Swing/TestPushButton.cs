/*
 * Checks that PushButton can click the fourth JButton of the Swing main frame, which sits under
 * the frame's JRootPane, JLayeredPane and JPanel. The test asserts only the success flag.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestPushButton : SwingTestBase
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
      pushButton.ActivityParameters.WindowClass.Set("swing.MainFrame");
      pushButton.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][4]");

      // Nothing else is read from the output bag, so the button's effect on the application is not
      // verified here.
      PropertyBag outputBag = pushButton.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }
  }
}
