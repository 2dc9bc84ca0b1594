/*
 * Selects the first item of the third menu on the AWT main window's menu bar through SelectMenu
 * and asserts success. Afterwards the test looks up windows titled Search Dialog with class
 * SunAwtDialog and posts WM_CLOSE to each one, so no such dialog stays open once the test ends.
 */
using System;
using System.Collections.ObjectModel;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt {

    [TestFixture]
    public class TestSelectMenu : AwtTestBase
    {
        public TestSelectMenu() : base() {
        }

        [Test]
        public void Test() {

            ResetTest();
            SelectMenu activity = new SelectMenu();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                Set("/control[@class='awt.MainFrame'][1]" +
                    "/control[@class='java.awt.MenuBar'][1]/control[@class='java.awt.Menu'][3]" +
                    "/control[@class='java.awt.MenuItem'][1]");
            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);

            // The half-second pause gives the dialog time to appear before the search, and a
            // shorter wait could find nothing and leave it open.
            Win32Api.Sleep(500);
            FindWindows f = new FindWindows(IntPtr.Zero, "Search Dialog", 
                                                      "SunAwtDialog", -1, -1, -1);
            Collection<IntPtr> dialogs = f.Execute();
            // PostMessage only queues the close request, so the loop does not wait for each dialog
            // to go away, and an empty collection simply skips it.
            foreach (IntPtr h in dialogs) {
                Win32Api.PostMessage(h, Win32Api.WM_CLOSE, 0, 0);
            }
        }
    }
}
