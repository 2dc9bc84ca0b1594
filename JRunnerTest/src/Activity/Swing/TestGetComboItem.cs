/*
 * Checks that GetComboItem reads an entry of the Swing main frame's first JComboBox, with and
 * without an explicit index. The ResetTest override runs the base reset and then selects index 1
 * with SelectComboItem, so every test starts from that selection. The JComboBox sits under the
 * frame's JRootPane, JLayeredPane and JPanel, and both tests expect index 1 with the text 'Item
 * 2'.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestGetComboItem : SwingTestBase
  {
    public TestGetComboItem()
    {
    }

    /// <summary>
    /// The base reset runs first, so the combo selection made below is the last change before each
    /// test reads the control.
    /// </summary>
    protected override void ResetTest()
    {
      base.ResetTest();

      SelectComboItem selectComboItem = new SelectComboItem();
      selectComboItem.ActivityParameters.ProcessID.Set(Process.Id);
      selectComboItem.ActivityParameters.WindowTitle.Set("Main Frame");
      selectComboItem.ActivityParameters.WindowClass.Set("swing.MainFrame");
      selectComboItem.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JComboBox'][1]");
      // The tests expect index 1 to read back as 'Item 2', so positions count from zero.
      selectComboItem.ActivityParameters.Index.Set(1);
      selectComboItem.Execute();
    }

    [Test]
    public void TestWithIndex()
    {
      ResetTest();
      
      GetComboItem getComboItem = new GetComboItem();
      getComboItem.ActivityParameters.ProcessID.Set(Process.Id);
      getComboItem.ActivityParameters.WindowTitle.Set("Main Frame");
      getComboItem.ActivityParameters.WindowClass.Set("swing.MainFrame");
      getComboItem.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JComboBox'][1]");
      // An explicit position that matches the entry ResetTest selected, so this test and
      // TestWithoutIndex should produce the same output.
      getComboItem.ActivityParameters.Index.Set(1);

      PropertyBag outputBag = getComboItem.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      int index = outputBag.GetIntValue("index");
      Assert.AreEqual(1, index);
      string itemText = outputBag.GetStringValue("itemText");
      // The text is compared exactly, so the capital 'Item 2' here differs from the AWT fixture's
      // 'item 2'.
      Assert.AreEqual("Item 2", itemText);
    }

    [Test]
    public void TestWithoutIndex()
    {
      ResetTest();
      
      // No Index is given here, yet the test still expects index 1 and 'Item 2'. That is the
      // selection ResetTest made, so the activity is expected to report the current selection.
      GetComboItem getComboItem = new GetComboItem();
      getComboItem.ActivityParameters.ProcessID.Set(Process.Id);
      getComboItem.ActivityParameters.WindowTitle.Set("Main Frame");
      getComboItem.ActivityParameters.WindowClass.Set("swing.MainFrame");
      getComboItem.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JComboBox'][1]");

      PropertyBag outputBag = getComboItem.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      int index = outputBag.GetIntValue("index");
      // The reported index comes from the component's state, not from any input, because none was
      // supplied.
      Assert.AreEqual(1, index);
      string itemText = outputBag.GetStringValue("itemText");
      Assert.AreEqual("Item 2", itemText);
    }
  }
}
