/*
 * Tests the IsSelected activity on AWT checkboxes. ResetTest first uses SelectCheckButton to
 * select the first Checkbox in each of the frame's two panels. Each test then queries a box that
 * was just selected and a neighbouring box that ResetTest never touches, and compares the
 * "isSelected" values. All tests in the fixture share one application process that is started
 * once, so earlier actions carry over from test to test. Running ResetTest first is what puts the
 * expected boxes back into a known state before each set of assertions.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Awt
{
   /// <summary>
   /// Tests for 'IsSelected' activity.
   /// </summary>
   [TestFixture]
   public class TestIsSelected : AwtTestBase
   {
      public TestIsSelected()
      {
      }

      protected override void ResetTest()
      {
         // AwtTestBase.ResetTest is empty, so the two selections below are all the reset this
         // fixture performs.
         base.ResetTest();
         var act1 = new SelectCheckButton();
         act1.ActivityParameters.ProcessID.Set(this.Process.Id);
         act1.ActivityParameters.WindowTitle.Set("Main Frame");
         act1.ActivityParameters.WindowClass.Set("awt.MainFrame");
         // Panel [2], first box: this is the checkbox TestCheckBox expects to read as selected.
         act1.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][2]/control[@class='java.awt.Checkbox'][1]");
         act1.ActivityParameters.IsSelected.Set(true);
         // The result of Execute is discarded. A failed selection therefore shows up only later,
         // as a failed isSelected assertion.
         act1.Execute();
         var act2 = new SelectCheckButton();
         act2.ActivityParameters.ProcessID.Set(this.Process.Id);
         act2.ActivityParameters.WindowTitle.Set("Main Frame");
         act2.ActivityParameters.WindowClass.Set("awt.MainFrame");
         // Panel [1], first box: this is the control TestRadioButton expects to read as selected.
         // The second box in this panel is left alone.
         act2.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][1]/control[@class='java.awt.Checkbox'][1]");
         act2.ActivityParameters.IsSelected.Set(true);
         act2.Execute();
      }

      [Test]
      public void TestCheckBox()
      {
         // ResetTest carries no NUnit setup attribute, so each test must call it explicitly before
         // querying state.
         ResetTest();
         var act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("awt.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][2]/control[@class='java.awt.Checkbox'][1]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         bool isSelected = result.GetBoolValue("isSelected");
         Assert.IsTrue(isSelected);

         // A fresh activity instance is built for the second query rather than reusing the first
         // one with new parameters.
         act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("awt.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][2]/control[@class='java.awt.Checkbox'][2]");
         result = act.Execute();
         success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         isSelected = result.GetBoolValue("isSelected");
         // Expected false because ResetTest selects only the first box in panel [2]. This relies
         // on the state the application leaves the second box in.
         Assert.IsFalse(isSelected);
      }
      [Test]
      public void TestRadioButton()
      {
         // Restores the selection in panel [1] that the first assertion below relies on.
         ResetTest();
         var act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("awt.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][1]/control[@class='java.awt.Checkbox'][1]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         bool isSelected = result.GetBoolValue("isSelected");
         Assert.IsTrue(isSelected);

         act = new IsSelected();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("awt.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][1]/control[@class='java.awt.Checkbox'][2]");
         result = act.Execute();
         success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         isSelected = result.GetBoolValue("isSelected");
         // Expected false for the second box in panel [1], which ResetTest never sets.
         Assert.IsFalse(isSelected);
      }
   }
}
