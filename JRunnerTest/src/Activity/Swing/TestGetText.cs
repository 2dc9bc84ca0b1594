/*
 * Checks that GetText returns the contents of the Swing main frame's first JTextField. The
 * ResetTest override runs the base reset, writes 'jTextField1' into that field with SetText, and
 * then pushes the fourth JButton in the same JPanel. The test then reads the field back and
 * expects the exact string SetText wrote, so this depends on that button push leaving the text
 * unchanged.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestGetText : SwingTestBase
  {
    public TestGetText()
    {
    }

    protected override void ResetTest()
    {
      base.ResetTest();

      SetText setText = new SetText();
      setText.ActivityParameters.ProcessID.Set(Process.Id);
      setText.ActivityParameters.WindowTitle.Set("Main Frame");
      setText.ActivityParameters.WindowClass.Set("swing.MainFrame");
      setText.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTextField'][1]");
      // The test later asserts this exact value, so the two strings must stay in step.
      setText.ActivityParameters.Text.Set("jTextField1");
      setText.Execute();

      PushButton pushButton = new PushButton();
      pushButton.ActivityParameters.ProcessID.Set(Process.Id);
      pushButton.ActivityParameters.WindowTitle.Set("Main Frame");
      pushButton.ActivityParameters.WindowClass.Set("swing.MainFrame");
      pushButton.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][4]");
      // Runs after SetText, so whatever this button does happens after the text is written and
      // before GetText reads it.
      pushButton.Execute();
    }

    [Test]
    public void Test()
    {
      ResetTest();

      GetText getText = new GetText();
      getText.ActivityParameters.ProcessID.Set(Process.Id);
      getText.ActivityParameters.WindowTitle.Set("Main Frame");
      getText.ActivityParameters.WindowClass.Set("swing.MainFrame");
      getText.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTextField'][1]");

      // The read happens only after ResetTest has finished both activities.
      PropertyBag outputBag = getText.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      string text = outputBag.GetStringValue("text");
      Assert.AreEqual("jTextField1", text);
    }
  }
}
