/*
 * Finds the sample's main frame by title and process through FindWindow. It then checks that
 * GetWindowInfo, given that handle, reports the same title and the class swing.MainFrame.
 */
using System;
using JRunner.Activity;
using JRunner.Tool;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Finds the sample window's native handle, then asks the Java side which window it is.
   /// </summary>
   [TestFixture]
   public class TestGetWindowInfo : SwingTestBase
   {
      [Test]
      public void Test()
      {
         ResetTest();
         IntPtr handle = new FindWindow(IntPtr.Zero, "Main Frame", null, -1, -1, Process.Id).Execute();
         // A missing window fails the test here, before a zero handle can reach GetWindowInfo.
         Assert.AreNotEqual(IntPtr.Zero, handle);
         var act = new GetWindowInfo();
         act.ActivityParameters.ProcessID.Set(Process.Id);
         act.ActivityParameters.WindowHandle.Set(handle);
         PropertyBag result = act.Execute();
         Assert.IsTrue(result.GetBoolValue("success"));
         Assert.AreEqual("Main Frame", result.GetStringValue("windowTitle"));
         Assert.AreEqual("swing.MainFrame", result.GetStringValue("windowClass"));
      }
   }
}
