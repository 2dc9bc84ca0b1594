/*
 * Exercises the SelectList activity on the first java.awt.List of the AWT main window, selecting
 * once by index and once by item text. Both tests reset first, identify the window by process id,
 * title and class, and check only the success flag in the returned property bag. Which row ends up
 * selected is not verified.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt {

    [TestFixture]
    public class TestSelectList : AwtTestBase
    {
        public TestSelectList() : base() {
        }

        [Test]
        public void TestWithIndex() {
            ResetTest();
            SelectList activity = new SelectList();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            // The List is the first of its class directly under the main frame.
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='awt.MainFrame'][1]" +
                                "/control[@class='java.awt.List'][1]");
            // Index alone drives this test, and ItemText stays unset.
            activity.ActivityParameters.Index.Set(3);

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }

        [Test]
        public void TestWithItemText() {
            ResetTest();
            SelectList activity = new SelectList();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='awt.MainFrame'][1]" +
                                "/control[@class='java.awt.List'][1]");
            // Here ItemText replaces Index, so the activity is exercised on selection by text.
            activity.ActivityParameters.ItemText.Set("item 1");

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }
    }
}
