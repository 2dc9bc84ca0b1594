/*
 * Runs SelectTab to select index 0 of the Swing frame's first JTabbedPane, and asserts only that
 * the activity reports success.
 */
using JRunner.Activity;
using NUnit.Framework;

namespace JRunner.Test.Activity.Swing
{
   /// <summary>
   /// Tests for 'SelectTab' activity.
   /// </summary>
   [TestFixture]
   public class TestSelectTab : SwingTestBase
   {
      public TestSelectTab()
      {
      }

      [Test]
      public void Test()
      {
         this.ResetTest();
         var act = new SelectTab();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("swing.MainFrame");
         act.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTabbedPane'][1]");
         // Index 0 differs from the index 1 that the GetSelectedTab fixture selects and then reads
         // back.
         act.ActivityParameters.Index.Set(0);
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
      }
   }
}
