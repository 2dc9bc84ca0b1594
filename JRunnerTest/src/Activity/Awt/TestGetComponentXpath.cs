/*
 * Drives the GetComponentXpath activity against the AWT main window, passing the process id,
 * window title, window class and a point. It then checks that the returned property bag reports
 * success and holds the expected component path.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt {
    [TestFixture]
    public class TestGetComponentXpath : AwtTestBase
    {
        public TestGetComponentXpath() : base() {
        }

        [Test]
        public void Test() {
            ResetTest();
            GetComponentXpath activity = new GetComponentXpath();
            activity.ActivityParameters.ProcessID.Set(Process.Id);
            activity.ActivityParameters.WindowTitle.Set("Main Frame");
            activity.ActivityParameters.WindowClass.Set("awt.MainFrame");
            // The point 30, 70 must resolve to the fifth java.awt.Button under the main frame, as
            // the assertion below expects.
            activity.ActivityParameters.X.Set(30);
            activity.ActivityParameters.Y.Set(70);

            PropertyBag propBag = activity.Execute();
            bool success = propBag.GetBoolValue("success");
            Assert.IsTrue(success);
            string componentXpath = propBag.GetStringValue("componentXpath");
            // The path names each control by class and by its one-based position among siblings of
            // that class.
            Assert.AreEqual("/control[@class='awt.MainFrame'][1]" +
                    "/control[@class='java.awt.Button'][5]", componentXpath);
        }
    }
}
