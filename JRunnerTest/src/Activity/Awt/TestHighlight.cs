/*
 * Runs the Highlight activity on one button of the AWT frame in the Java process the fixture
 * starts, and asserts only that the activity reports success.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Awt
{
   /// <summary>
   /// Tests for 'Highlight' activity.
   /// </summary>
   [TestFixture]
   public class TestHighlight : AwtTestBase
   {
      public TestHighlight()
      {
      }

      [Test]
      public void Test()
      {
         this.ResetTest();
         var act = new Highlight();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("awt.MainFrame");
         // Each [n] picks the n-th child of that class under its parent, counting from 1. This
         // path targets the fifth java.awt.Button directly under the first awt.MainFrame.
         act.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Button'][5]");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
      }
   }
}
