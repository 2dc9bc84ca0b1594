/*
 * Checks that GetText returns the contents of the AWT main frame's second TextField. The ResetTest
 * override runs the base reset, writes 'textField1' into that field with SetText, and then runs
 * PushButton against the same component path. The test then reads the field back through GetText
 * and expects the exact string SetText wrote.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt
{
  [TestFixture]
  public class TestGetText : AwtTestBase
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
      setText.ActivityParameters.WindowClass.Set("awt.MainFrame");
      setText.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.TextField'][2]");
      // The test later asserts this exact string, so the two values must change together.
      setText.ActivityParameters.Text.Set("textField1");
      setText.Execute();

      PushButton pushButton = new PushButton();
      pushButton.ActivityParameters.ProcessID.Set(Process.Id);
      pushButton.ActivityParameters.WindowTitle.Set("Main Frame");
      pushButton.ActivityParameters.WindowClass.Set("awt.MainFrame");
      pushButton.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.TextField'][2]");
      pushButton.Execute();
    }

    [Test]
    public void Test()
    {
      ResetTest();

      GetText getText = new GetText();
      getText.ActivityParameters.ProcessID.Set(Process.Id);
      getText.ActivityParameters.WindowTitle.Set("Main Frame");
      getText.ActivityParameters.WindowClass.Set("awt.MainFrame");
      getText.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.TextField'][2]");

      // Read only after ResetTest has finished both of its activities, so the text reflects the
      // SetText call.
      PropertyBag outputBag = getText.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      string text = outputBag.GetStringValue("text");
      Assert.AreEqual("textField1", text);
    }
  }
}
