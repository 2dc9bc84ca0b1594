/*
 * Counts the windows that FindWindows returns for the main frame's title. It expects one in the
 * sample's process, none in the next process id, and none for a title that no window has.
 */
using System;
using JRunner.Tool;
using NUnit.Framework;

namespace JRunner.Test.Tool
{
   /// <summary>
   /// FindWindows over the running sample's top-level windows.
   /// </summary>
   [TestFixture]
   public class TestFindWindows : AwtTestBase
   {
      [Test]
      public void Test()
      {
         ResetTest();
         var found = new FindWindows(IntPtr.Zero, "^Main Frame$", null, -1, -1, Process.Id).Execute();
         Assert.AreEqual(1, found.Count);
         Assert.AreEqual(0, new FindWindows(IntPtr.Zero, "^Main Frame$", null, -1, -1, Process.Id + 1).Execute().Count);
         Assert.AreEqual(0, new FindWindows(IntPtr.Zero, "No Such Window", null, -1, -1, -1).Execute().Count);
      }
   }
}
