/*
 * Tests IsSelected on three kinds of Swing toggle controls: a JCheckBox, a JRadioButton and a
 * JToggleButton. ResetTest uses SelectCheckButton to select the first JCheckBox, the second
 * JRadioButton and the first JToggleButton. Each test then expects the control ResetTest selected
 * to read true and a sibling control to read false. All tests share one application process
 * started once per fixture. Calling ResetTest at the top of each test is what keeps those
 * expectations valid, regardless of which tests ran before.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'IsSelected' activity.
   /// </summary>
   [TestFixture]
   public class TestIsSelected : SwingTestBase
   {
      public TestIsSelected()
      {
      }

      protected override void ResetTest()
      {
         // SwingTestBase.ResetTest is empty, so the three selections below are the whole reset.
         base.ResetTest();
         var act1 = new SelectCheckButton();
         act1.ActivityParameters.ProcessID.Set(this.Process.Id);
         act1.ActivityParameters.WindowTitle.Set("Main Frame");
         act1.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // The first JCheckBox, which TestCheckBox expects to read as selected.
         act1.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JCheckBox'][1]");
         act1.ActivityParameters.IsSelected.Set(true);
         // The results of all three Execute calls are discarded. A failed selection surfaces only
         // as a failed isSelected assertion.
         act1.Execute();
         var act2 = new SelectCheckButton();
         act2.ActivityParameters.ProcessID.Set(this.Process.Id);
         act2.ActivityParameters.WindowTitle.Set("Main Frame");
         act2.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // The second JRadioButton, not the first, is selected. TestRadioButton then expects the
         // third one to read false.
         act2.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JRadioButton'][2]");
         act2.ActivityParameters.IsSelected.Set(true);
         act2.Execute();
         var act3 = new SelectCheckButton();
         act3.ActivityParameters.ProcessID.Set(this.Process.Id);
         act3.ActivityParameters.WindowTitle.Set("Main Frame");
         act3.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // The first JToggleButton, which TestToggleButton expects to read as selected.
         act3.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JToggleButton'][1]");
         act3.ActivityParameters.IsSelected.Set(true);
         act3.Execute();
      }

      [Test]
      public void TestCheckBox()
      {
         // ResetTest is called explicitly, because it carries no NUnit setup attribute.
         ResetTest();
         var act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JCheckBox'][1]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         bool isSelected = result.GetBoolValue("isSelected");
         // True because ResetTest selected this first JCheckBox.
         Assert.IsTrue(isSelected);

         // A fresh instance is used for the second control, rather than changing the first one's
         // parameters.
         act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JCheckBox'][2]");
         result = act.Execute();
         success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         isSelected = result.GetBoolValue("isSelected");
         // Expected false for the second JCheckBox, which ResetTest never selects. This relies on
         // the state the application leaves it in.
         Assert.IsFalse(isSelected);
      }

      [Test]
      public void TestRadioButton()
      {
         // Re-applies the radio selection, since an earlier test in the shared process may have
         // changed it.
         ResetTest();
         var act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // The second JRadioButton is the one ResetTest selected.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JRadioButton'][2]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         bool isSelected = result.GetBoolValue("isSelected");
         Assert.IsTrue(isSelected);

         // The third JRadioButton is queried next and is expected to read as not selected.
         act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JRadioButton'][3]");
         result = act.Execute();
         success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         isSelected = result.GetBoolValue("isSelected");
         // Expected false for the third JRadioButton, which ResetTest never selects.
         Assert.IsFalse(isSelected);
      }

      [Test]
      public void TestToggleButton()
      {
         // Restores the toggle selection before reading it.
         ResetTest();
         var act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JToggleButton'][1]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         bool isSelected = result.GetBoolValue("isSelected");
         // True because ResetTest selected this first JToggleButton.
         Assert.IsTrue(isSelected);

         // The second JToggleButton is queried with a new activity instance.
         act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JToggleButton'][2]");
         result = act.Execute();
         success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         isSelected = result.GetBoolValue("isSelected");
         // Expected false for the second JToggleButton, which ResetTest does not set.
         Assert.IsFalse(isSelected);
      }
   }
}
