/*
 * Tests GetTableRow on the JTable that sits inside the Swing frame's second JScrollPane. ResetTest
 * selects row 1 with SelectTable. One test then requests row 1 by Index, and the other sets no
 * Index at all. Both expect index 1 and the same row text, so without an Index the activity is
 * expected to report the row that ResetTest left selected.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'GetTableRow' activity.
   /// </summary>
   [TestFixture]
   public class TestGetTableRow : SwingTestBase
   {
      public TestGetTableRow()
      {
      }

      protected override void ResetTest()
      {
         base.ResetTest();
         var act = new SelectTable();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         // JScrollPane [2] holds the table; JScrollPane [1] holds the JList that TestSelectList
         // uses.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][2]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JTable'][1]");
         // This selected row is what TestWithoutIndex expects back. Changing it here means
         // changing both tests' expected index and text.
         act.ActivityParameters.Index.Set(1);
         // The result is discarded, so a failed selection shows only in the later assertions.
         act.Execute();
      }

      [Test]
      public void TestWithIndex()
      {
         this.ResetTest();
         var act = new GetTableRow();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][2]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JTable'][1]");
         // An explicit Index of 1 is given, matching the row ResetTest selected. The result would
         // be the same even if selection state had drifted.
         act.ActivityParameters.Index.Set(1);
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         int index = result.GetIntValue("index");
         Assert.AreEqual(1, index);
         string itemText = result.GetStringValue("itemText");
         // The expected text is the row's cell values as a single string. It must match the table
         // data in the Java application exactly.
         Assert.AreEqual("/?;/|;/?;/|;/?;/|;/?;", itemText);
      }

      [Test]
      public void TestWithoutIndex()
      {
         this.ResetTest();
         var act = new GetTableRow();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][2]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JTable'][1]");
         // No Index is set, so what comes back depends on the selection ResetTest made in the
         // table.
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         int index = result.GetIntValue("index");
         Assert.AreEqual(1, index);
         string itemText = result.GetStringValue("itemText");
         // The expected text is the same as in TestWithIndex, because both tests end up reading
         // row 1.
         Assert.AreEqual("/?;/|;/?;/|;/?;/|;/?;", itemText);
      }
   }
}
