/*
 * Checks that SelectTable can select index 2 in the Swing main frame's first JTable. The table is
 * in the second JScrollPane's JViewport, and the test asserts only the success flag.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestSelectTable : SwingTestBase
  {
    public TestSelectTable()
    {
    }

    [Test]
    public void Test()
    {
      ResetTest();

      SelectTable selectTable = new SelectTable();
      selectTable.ActivityParameters.ProcessID.Set(Process.Id);
      selectTable.ActivityParameters.WindowTitle.Set("Main Frame");
      selectTable.ActivityParameters.WindowClass.Set("swing.MainFrame");
      // JScrollPane[2] separates this table's scroll pane from the first one, which holds the
      // JList used by the list tests.
      selectTable.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JScrollPane'][2]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JTable'][1]");
      selectTable.ActivityParameters.Index.Set(2);

      // The selection is not read back afterwards. Success is the only outcome checked.
      PropertyBag outputBag = selectTable.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }
  }
}
