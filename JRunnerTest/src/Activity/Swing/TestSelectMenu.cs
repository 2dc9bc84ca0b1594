/*
 * Selects the first JMenuItem of the third JMenu in the Swing main window's menu bar through
 * SelectMenu and asserts success. Afterwards the test waits, finds every window titled Search
 * Dialog with class SunAwtDialog, and posts WM_CLOSE to each one so that none stays open.
 */
using System;
using System.Collections.ObjectModel;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing {

    [TestFixture]
    public class TestSelectMenu : SwingTestBase
    {
        public TestSelectMenu() : base() {
        }

        [Test]
        public void Test() {

            ResetTest();
            SelectMenu activity = new SelectMenu();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("swing.MainFrame");
            // The menu bar sits directly under JLayeredPane, not inside the JPanel that holds the
            // other Swing controls.
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='swing.MainFrame'][1]" +
                                "/control[@class='javax.swing.JRootPane'][1]" +
                                "/control[@class='javax.swing.JLayeredPane'][1]" +
                                "/control[@class='javax.swing.JMenuBar'][1]" +
                                "/control[@class='javax.swing.JMenu'][3]" +
                                "/control[@class='javax.swing.JMenuItem'][1]");
            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);

            // Waits half a second so the dialog exists before the lookup runs.
            Win32Api.Sleep(500);
            FindWindows f = new FindWindows(IntPtr.Zero, "Search Dialog", 
                                                      "SunAwtDialog", -1, -1, -1);
            Collection<IntPtr> dialogs = f.Execute();
            // Closing is only requested, not awaited, and the assertion above has already decided
            // the result.
            foreach (IntPtr h in dialogs) {
                Win32Api.PostMessage(h, Win32Api.WM_CLOSE, 0, 0);
            }
        }
    }
}
