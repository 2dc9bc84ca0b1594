/*
 * Runs SelectList on the JList inside the Swing frame's first JScrollPane. One test picks an item
 * by Index, and the other by ItemText. Each asserts only that the activity reports success, not
 * which item ends up selected.
 */
using JRunner.Activity;
using NUnit.Framework;
namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'SelectList' activity.
   /// </summary>
   [TestFixture]
   public class TestSelectList : SwingTestBase
   {
      public TestSelectList()
      {
      }

      [Test]
      public void TestWithIndex()
      {
         // ResetTest is the empty SwingTestBase version, so a selection left by the other test
         // carries over.
         this.ResetTest();
         var act = new SelectList();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][1]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JList'][1]");
         // Selects by position; only Index is set, with ItemText left unset.
         act.ActivityParameters.Index.Set(3);
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
      }

      [Test]
      public void TestWithItemText()
      {
         this.ResetTest();
         var act = new SelectList();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][1]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JList'][1]");
         // Selects by matching the item's text; only ItemText is set. This string must match an
         // item that exists in the application's list.
         act.ActivityParameters.ItemText.Set("Item 1");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
      }
   }
}
