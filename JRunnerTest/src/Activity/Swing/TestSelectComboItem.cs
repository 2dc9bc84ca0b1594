/*
 * Tests the SelectComboItem activity on the first JComboBox in the Swing main window's content
 * panel, once by index and once by item text. The component path walks the Swing container chain
 * from the frame through JRootPane, JLayeredPane and JPanel down to the combo box. Both tests
 * reset first and assert only the success flag.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing {
    [TestFixture]
    public class TestSelectComboItem : SwingTestBase
    {
        public TestSelectComboItem() : base() {
        }

        [Test]
        public void TestWithIndex() {
            ResetTest();
            SelectComboItem activity = new SelectComboItem();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("swing.MainFrame");
            // Each step names a class and its one-based position among siblings of that class, so
            // a change in the window's layout means updating every step that moved.
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='swing.MainFrame'][1]" +
                                "/control[@class='javax.swing.JRootPane'][1]" +
                                "/control[@class='javax.swing.JLayeredPane'][1]" +
                                "/control[@class='javax.swing.JPanel'][1]" +
                                "/control[@class='javax.swing.JComboBox'][1]");
            // Index alone selects by position here, and ItemText is left unset.
            activity.ActivityParameters.Index.Set(3);

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }

        [Test]
        public void TestWithItemTex() {
            ResetTest();
            SelectComboItem activity = new SelectComboItem();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("swing.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='swing.MainFrame'][1]" +
                                "/control[@class='javax.swing.JRootPane'][1]" +
                                "/control[@class='javax.swing.JLayeredPane'][1]" +
                                "/control[@class='javax.swing.JPanel'][1]" +
                                "/control[@class='javax.swing.JComboBox'][1]");
            // The value is Item 1 with a capital I, unlike item 1 in the AWT test, so each test
            // uses its own application's entry text.
            activity.ActivityParameters.ItemText.Set("Item 1");

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }
    }
}
