/*
 * Runs SelectCheckButton with IsSelected set to true on one JCheckBox, one JRadioButton and one
 * JToggleButton of the Swing frame. Each test asserts only that the activity reports success. The
 * resulting selection state is checked in the IsSelected fixture.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'SelectCheckButton' activity.
   /// </summary>
   [TestFixture]
   public class TestSelectCheckButton : SwingTestBase
   {
      public TestSelectCheckButton()
      {
      }

      [Test]
      public void TestCheckBox()
      {
         // This ResetTest is the empty one from SwingTestBase, so state from earlier tests in the
         // shared process is not undone.
         ResetTest();
         var act = new SelectCheckButton();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JCheckBox'][1]");
         // True asks for the control to end up selected. If it is already selected, this test
         // still expects success.
         act.ActivityParameters.IsSelected.Set(true);
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         // Only "success" is read; the control's selection state is not checked here.
         Assert.IsTrue(success);
      }

      [Test]
      public void TestRadioButton()
      {
         ResetTest();
         var act = new SelectCheckButton();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // This is the same second JRadioButton that the IsSelected fixture selects in its reset.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JRadioButton'][2]");
         act.ActivityParameters.IsSelected.Set(true);
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
      }

      [Test]
      public void TestToggleButton()
      {
         ResetTest();
         var act = new SelectCheckButton();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // The first JToggleButton; IsSelected tests read it back as selected after this same
         // call.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JToggleButton'][1]");
         act.ActivityParameters.IsSelected.Set(true);
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
      }
   }
}
