/*
 * Exercises the SelectComboItem activity on the first java.awt.Choice of the AWT main window,
 * choosing once by position and once by item text. Each test resets the application first and
 * fills in the parameters that identify the window. It then asserts only that the returned
 * property bag reports success, so the selected entry is never read back.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt {

    [TestFixture]
    public class TestSelectComboItem : AwtTestBase
    {
        public TestSelectComboItem() : base() {
        }

        [Test]
        public void TestWithIndex() {
            ResetTest();
            SelectComboItem activity = new SelectComboItem();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            // The Choice is addressed as the first of its class directly under the main frame.
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='awt.MainFrame'][1]" +
                                "/control[@class='java.awt.Choice'][1]");
            // Only Index is set here, so this variant selects by position and leaves ItemText
            // empty.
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
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='awt.MainFrame'][1]" +
                                "/control[@class='java.awt.Choice'][1]");
            // Only ItemText is set in this variant, and no Index is given, so selection by text is
            // tested on its own.
            activity.ActivityParameters.ItemText.Set("item 1");

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }
    }
}
