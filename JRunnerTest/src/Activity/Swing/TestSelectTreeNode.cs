/*
 * Checks that SelectTreeNode can select a node in the JTree inside the first tab component of the
 * Swing main frame's JTabbedPane. The node is given as a path of child indices, and the test
 * asserts only the success flag.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestSelectTreeNode : SwingTestBase
  {
    public TestSelectTreeNode()
    {
    }

    [Test]
    public void Test()
    {
      ResetTest();
      
      SelectTreeNode selectTreeNode = new SelectTreeNode();
      selectTreeNode.ActivityParameters.ProcessID.Set(Process.Id);
      selectTreeNode.ActivityParameters.WindowTitle.Set("Main Frame");
      selectTreeNode.ActivityParameters.WindowClass.Set("swing.MainFrame");
      // The tree is reached through the JTabbedPane, then a JScrollPane and its JViewport, which
      // are part of the path to the tree.
      selectTreeNode.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTabbedPane'][1]/control[@class='javax.swing.JScrollPane'][1]/control[@class='javax.swing.JViewport'][1]/control[@class='javax.swing.JTree'][1]");
      // Comma-separated zero-based child indices, read from the root down: the root, then its
      // first child, then that node's second child.
      selectTreeNode.ActivityParameters.TreeXpath.Set("0,0,1");

      // Only success is checked; the test does not read back which node ended up selected.
      PropertyBag outputBag = selectTreeNode.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }
  }
}
