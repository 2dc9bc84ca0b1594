/*
 * Runs GetText through ActivityEngine from an ActivityData, then reuses the same data under
 * another activity name and expects that run to report failure.
 */
using JRAssist;
using JRunner.Tool;
using NUnit.Framework;

namespace JRunner.Test.JRAssist
{
   /// <summary>
   /// The assistant's engine runs the activity that an ActivityData names.
   /// </summary>
   [TestFixture]
   public class TestActivityEngine : SwingTestBase
   {
      [Test]
      public void TestExecute()
      {
         ResetTest();
         var data = new ActivityData();
         data.Name = "GetText";
         data.ProcessID = Process.Id;
         data.WindowTitle = "Main Frame";
         data.WindowClass = "swing.MainFrame";
         // The root pane, the layered pane and the content panel lead to the first text field,
         // whose text is expected to read jTextField1.
         data.ComponentXpath = "/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTextField'][1]";
         PropertyBag outputBag = ActivityEngine.Execute(data);
         Assert.IsTrue(outputBag.GetBoolValue("success"));
         Assert.AreEqual("jTextField1", outputBag.GetStringValue("text"));

         // Only Name changes here, so the failure comes from the activity that the name selects.
         data.Name = "Capture";
         Assert.IsFalse(ActivityEngine.Execute(data).GetBoolValue("success"));
      }
   }
}
