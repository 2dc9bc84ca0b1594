/*
 * Tests IsEnabled on two JButtons of the Swing frame. ResetTest pushes the fourth button first.
 * The test then expects the fourth button to report enabled and the third to report disabled, in
 * the state left after that push.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'IsEnabled' activity.
   /// </summary>
   [TestFixture]
   public class TestIsEnabled : SwingTestBase
   {
      public TestIsEnabled()
      {
      }

      protected override void ResetTest()
      {
         // SwingTestBase.ResetTest is empty, so the push below is the entire reset.
         base.ResetTest();
         var act1 = new PushButton();
         act1.ActivityParameters.ProcessID.Set(this.Process.Id);
         act1.ActivityParameters.WindowTitle.Set("Main Frame");
         act1.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act1.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][4]");
         // The PushButton result is discarded; if the push fails, only the assertions in Test
         // reveal it.
         act1.Execute();
      }

      [Test]
      public void Test()
      {
         ResetTest();
         var act = new IsEnabled();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // The same fourth JButton that ResetTest pushed.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][4]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         bool isEnabled = result.GetBoolValue("isEnabled");
         Assert.IsTrue(isEnabled);

         // A new activity instance is used for the second button instead of re-targeting the first
         // one.
         act = new IsEnabled();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][3]");
         result = act.Execute();
         success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         isEnabled = result.GetBoolValue("isEnabled");
         // Expected false for the third button in the state left after ResetTest. Nothing in this
         // fixture changes that button directly.
         Assert.IsFalse(isEnabled);
      }
   }
}
