/*
 * Checks that GetSelectedTab reads back what SelectTab set. ResetTest selects index 1 of the Swing
 * frame's first JTabbedPane. The test then queries the same pane and expects index 1 with the item
 * text "tab2".
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'GetSelectedTab' activity.
   /// </summary>
   [TestFixture]
   public class TestGetSelectedTab : SwingTestBase
   {
      public TestGetSelectedTab()
      {
      }

      protected override void ResetTest()
      {
         // SwingTestBase.ResetTest is empty, so the tab selection below is the whole reset.
         base.ResetTest();
         var act = new SelectTab();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTabbedPane'][1]");
         // The test asserts this same index back. Changing it here means changing both the
         // expected index and the expected tab text in Test.
         act.ActivityParameters.Index.Set(1);
         // The SelectTab result is not checked; a failed selection surfaces only as a wrong index
         // or text below.
         act.Execute();
      }

      [Test]
      public void Test()
      {
         this.ResetTest();
         var act = new GetSelectedTab();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // This must be the same path used in ResetTest, so that the pane being read is the one
         // whose tab was just selected.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTabbedPane'][1]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         // index of selected tab
         int index = result.GetIntValue("index");
         Assert.AreEqual(1, index);
         // text of item
         string itemText = result.GetStringValue("itemText");
         // This text has to match the label the Java application gives to the tab at index 1.
         Assert.AreEqual("tab2", itemText);
      }
   }
}
