/*
 * Sets the text of the first JTextField in the Swing main window's content panel with the SetText
 * activity. It asserts only that the activity reports success and never reads the field's text
 * back.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing {
    [TestFixture]
    public class TestSetText : SwingTestBase
    {
        public TestSetText() : base() {
        }

        [Test]
        public void Test() {

            ResetTest();
            SetText activity = new SetText();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("swing.MainFrame");
            // Unlike the AWT test, which targets the second TextField, the Swing test targets the
            // first JTextField, [1], under the panel.
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='swing.MainFrame'][1]" +
                                "/control[@class='javax.swing.JRootPane'][1]" +
                                "/control[@class='javax.swing.JLayeredPane'][1]" +
                                "/control[@class='javax.swing.JPanel'][1]" +
                                "/control[@class='javax.swing.JTextField'][1]");
            // A wrong value in the field would not fail this test, because only the success flag
            // is checked.
            activity.ActivityParameters.Text.Set("jTextField1");

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }
    }
}
