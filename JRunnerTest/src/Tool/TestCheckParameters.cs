/*
 * Checks which parameters CheckParameters reports as missing for three activities: an empty
 * GetText, a GetWindowInfo with only a process, and a PushButton with everything but a title. The
 * window title is absent from every expected message, so it is optional for these activities.
 */
using System.Collections.Specialized;
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Tool
{
   /// <summary>
   /// CheckParameters answers false and names each missing mandatory parameter.
   /// </summary>
   [TestFixture]
   public class TestCheckParameters
   {
      [Test]
      public void Test()
      {
         var messages = new StringCollection();
         Assert.IsFalse(new GetText().CheckParameters(messages));
         Assert.AreEqual(3, messages.Count);
         Assert.Contains("Missing or invalid parameter: processId", messages);
         Assert.Contains("Missing or invalid parameter: windowClass", messages);
         Assert.Contains("Missing or invalid parameter: componentXpath", messages);

         // Cleared so that each later assertion sees only the next call's messages.
         messages.Clear();
         var info = new GetWindowInfo();
         info.ActivityParameters.ProcessID.Set(1);
         Assert.IsFalse(info.CheckParameters(messages));
         // Compares both order and content, so windowHandle must be the only message.
         CollectionAssert.AreEqual(new[] { "Missing or invalid parameter: windowHandle" }, messages);

         messages.Clear();
         var pushButton = new PushButton();
         pushButton.ActivityParameters.ProcessID.Set(1);
         pushButton.ActivityParameters.WindowClass.Set("swing.MainFrame");
         pushButton.ActivityParameters.ComponentXpath.Set("/control");
         Assert.IsTrue(pushButton.CheckParameters(messages));
         Assert.AreEqual(0, messages.Count);
      }
   }
}
