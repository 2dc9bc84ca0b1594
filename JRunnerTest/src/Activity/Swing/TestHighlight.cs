/*
 * Checks that Highlight can act on the fourth JButton of the Swing main frame after ResetTest. The
 * test asserts only that the activity reports success.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestHighlight : SwingTestBase
  {
    public TestHighlight()
    {
    }

    [Test]
    public void Test()
    {
      ResetTest();
      
      Highlight highlight = new Highlight();
      highlight.ActivityParameters.ProcessID.Set(Process.Id);
      highlight.ActivityParameters.WindowTitle.Set("Main Frame");
      highlight.ActivityParameters.WindowClass.Set("swing.MainFrame");
      highlight.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][4]");

      // The test checks no visual effect; only the success flag decides the outcome.
      PropertyBag outputBag = highlight.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }
  }
}
