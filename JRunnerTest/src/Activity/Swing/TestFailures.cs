/*
 * Checks that a failed GetText run reports success as the string "false". The first case uses an
 * xpath with no match in the sample window, the second a process with no JVM. Both go through one
 * helper, so only the process and the xpath differ.
 */
using JRunner.Activity;
using JRunner.Tool;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// JavaHook answers success false instead of throwing or hanging.
   /// </summary>
   [TestFixture]
   public class TestFailures : SwingTestBase
   {
      /// <summary>
      /// Builds and runs a GetText aimed at the sample's main frame; the caller chooses only the
      /// process and the xpath.
      /// </summary>
      private PropertyBag GetText(int processId, string componentXpath)
      {
         GetText getText = new GetText();
         getText.ActivityParameters.ProcessID.Set(processId);
         getText.ActivityParameters.WindowTitle.Set("Main Frame");
         getText.ActivityParameters.WindowClass.Set("swing.MainFrame");
         getText.ActivityParameters.ComponentXpath.Set(componentXpath);
         return getText.Execute();
      }

      [Test]
      public void TestXpathFindsNothing()
      {
         ResetTest();
         // Asks for the ninth JTextField directly under the frame, which the sample is expected
         // not to have.
         PropertyBag outputBag = GetText(Process.Id, "/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JTextField'][9]");
         Assert.AreEqual("false", outputBag.GetStringValue("success"));
      }

      [Test]
      public void TestNoJvm()
      {
         ResetTest();
         // The test runner itself is a process with no JVM.
         PropertyBag outputBag = GetText(System.Diagnostics.Process.GetCurrentProcess().Id, "/control[@class='swing.MainFrame'][1]");
         Assert.AreEqual("false", outputBag.GetStringValue("success"));
      }
   }
}
