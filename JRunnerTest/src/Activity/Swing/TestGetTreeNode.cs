/*
 * Checks the GetTreeNode activity on the JTree inside the Swing main window's tabbed pane. The
 * overridden ResetTest first runs the base reset and then selects the node at tree path 0,0,0 with
 * SelectTreeNode, so both tests start from that selection. One test reads the node by passing the
 * same tree path, and the other passes no tree path at all. Both expect the text blue, so the
 * second test relies on the activity reporting the node that the reset selected.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing {
    [TestFixture]
    public class TestGetTreeNode : SwingTestBase
    {
        public TestGetTreeNode() : base() {
        }

        /// <summary>
        /// The base reset must run first, because the selection made below is the state that both
        /// tests depend on.
        /// </summary>
        protected override void ResetTest() {
            base.ResetTest();
            SelectTreeNode a = new SelectTreeNode();
            a.ActivityParameters.ProcessID.Set(Process.Id);
            a.ActivityParameters.WindowTitle.Set("Main Frame");
            a.ActivityParameters.WindowClass.Set("swing.MainFrame");
            // This path matches the one the tests pass to GetTreeNode, so the node is selected in
            // the same tree that they read.
            a.ActivityParameters.ComponentXpath.Set(
                    "/control[@class='swing.MainFrame'][1]" +
                    "/control[@class='javax.swing.JRootPane'][1]" +
                    "/control[@class='javax.swing.JLayeredPane'][1]" +
                    "/control[@class='javax.swing.JPanel'][1]" +
                    "/control[@class='javax.swing.JTabbedPane'][1]" +
                    "/control[@class='javax.swing.JScrollPane'][1]" +
                    "/control[@class='javax.swing.JViewport'][1]" +
                    "/control[@class='javax.swing.JTree'][1]");
            // TestWithTreePath passes this same value, so the node selected here is the one it
            // reads.
            a.ActivityParameters.TreeXpath.Set("0,0,0");
            // The returned property bag is ignored, so a failed selection surfaces only through
            // the assertions in the tests.
            a.Execute();
        }

        [Test]
        public void TestWithTreePath() {
            // This runs the override above, not only the base reset.
            ResetTest();
            GetTreeNode activity = new GetTreeNode();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("swing.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='swing.MainFrame'][1]" +
                                "/control[@class='javax.swing.JRootPane'][1]" +
                                "/control[@class='javax.swing.JLayeredPane'][1]" +
                                "/control[@class='javax.swing.JPanel'][1]" +
                                "/control[@class='javax.swing.JTabbedPane'][1]" +
                                "/control[@class='javax.swing.JScrollPane'][1]" +
                                "/control[@class='javax.swing.JViewport'][1]" +
                                "/control[@class='javax.swing.JTree'][1]");
            activity.ActivityParameters.TreeXpath.Set("0,0,0");

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
            string text = propBag.GetStringValue("text");
            // blue is the text expected at 0,0,0, and it is the same text TestWithoutTreeXpath
            // expects.
            Assert.AreEqual("blue", text);
        }

        [Test]
        public void TestWithoutTreeXpath() {
            // The override runs here too, so the node at 0,0,0 is selected before GetTreeNode
            // executes.
            ResetTest();
            GetTreeNode activity = new GetTreeNode();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("swing.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='swing.MainFrame'][1]" +
                                "/control[@class='javax.swing.JRootPane'][1]" +
                                "/control[@class='javax.swing.JLayeredPane'][1]" +
                                "/control[@class='javax.swing.JPanel'][1]" +
                                "/control[@class='javax.swing.JTabbedPane'][1]" +
                                "/control[@class='javax.swing.JScrollPane'][1]" +
                                "/control[@class='javax.swing.JViewport'][1]" +
                                "/control[@class='javax.swing.JTree'][1]");

            // No TreeXpath is set, so the expected blue can only come from the node that ResetTest
            // selected.
            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
            string text = propBag.GetStringValue("text");
            Assert.AreEqual("blue", text);
        }
    }
}
