/*
 * Runs the SetText activity against the second java.awt.TextField of the AWT main window and
 * asserts only that it reports success. The field's contents are not read back afterwards.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt {
    [TestFixture]
    public class TestSetText : AwtTestBase
    {
        public TestSetText() : base() {
        }

        [Test]
        public void Test() {

            ResetTest();
            SetText activity = new SetText();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            activity.ActivityParameters.ComponentXpath.
                            Set("/control[@class='awt.MainFrame'][1]" +
                                "/control[@class='java.awt.TextField'][2]");
            activity.ActivityParameters.Text.Set("textField1");

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
        }
    }
}
