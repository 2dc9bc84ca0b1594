/*
 * Checks that GetListItem reads an entry of the Swing main frame's first JList, with and without
 * an explicit index. The list sits inside a JScrollPane and its JViewport under the frame's
 * JPanel. The ResetTest override runs the base reset and then selects index 1 with SelectList, so
 * both tests start from that selection. Both expect index 1 and the text 'Item 2'.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestGetListItem : SwingTestBase
  {
    public TestGetListItem()
    {
    }

    /// <summary>
    /// The base reset must come before the selection, so the JList selection below is the state
    /// each test reads.
    /// </summary>
    protected override void ResetTest()
    {
      base.ResetTest();

      SelectList selectList = new SelectList();
      selectList.ActivityParameters.ProcessID.Set(Process.Id);
      selectList.ActivityParameters.WindowTitle.Set("Main Frame");
      selectList.ActivityParameters.WindowClass.Set("swing.MainFrame");
      // The JList is reached through the scroll pane's JViewport, so the path has two extra levels
      // compared with controls placed directly in the JPanel.
      selectList.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][1]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JList'][1]");
      // The tests read index 1 back as 'Item 2', so indices are zero-based.
      selectList.ActivityParameters.Index.Set(1);
      selectList.Execute();
    }

    [Test]
    public void TestWithIndex()
    {
      ResetTest();
      
      GetListItem getListItem = new GetListItem();
      getListItem.ActivityParameters.ProcessID.Set(Process.Id);
      getListItem.ActivityParameters.WindowTitle.Set("Main Frame");
      getListItem.ActivityParameters.WindowClass.Set("swing.MainFrame");
      getListItem.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][1]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JList'][1]");
      // Requests the entry at position 1. This matches the entry selected in ResetTest, so the
      // result should equal TestWithoutIndex's.
      getListItem.ActivityParameters.Index.Set(1);

      PropertyBag outputBag = getListItem.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      int index = outputBag.GetIntValue("index");
      Assert.AreEqual(1, index);
      string itemText = outputBag.GetStringValue("itemText");
      Assert.AreEqual("Item 2", itemText);
    }

    [Test]
    public void TestWithoutIndex()
    {
      ResetTest();
      
      // Index is left unset. The expected output is still index 1 and 'Item 2', the entry
      // ResetTest selected, so the current selection is expected to be reported.
      GetListItem getListItem = new GetListItem();
      getListItem.ActivityParameters.ProcessID.Set(Process.Id);
      getListItem.ActivityParameters.WindowTitle.Set("Main Frame");
      getListItem.ActivityParameters.WindowClass.Set("swing.MainFrame");
      getListItem.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][1]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JList'][1]");

      PropertyBag outputBag = getListItem.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      int index = outputBag.GetIntValue("index");
      Assert.AreEqual(1, index);
      string itemText = outputBag.GetStringValue("itemText");
      // The comparison is exact and case-sensitive, so 'Item 2' must match the Swing list's entry
      // text as shown.
      Assert.AreEqual("Item 2", itemText);
    }
  }
}
