/*
 * Checks that SelectCheckButton can set a Checkbox to selected in two places in the AWT main
 * frame: the first Checkbox in the first Panel, and the first Checkbox in the second Panel. Each
 * test resets the application first. Each asserts only the success flag, not the resulting checked
 * state.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt
{
  [TestFixture]
  public class TestSelectCheckButton : AwtTestBase
  {
    public TestSelectCheckButton()
    {
    }

    [Test]
    public void TestCheckBox()
    {
      ResetTest();

      SelectCheckButton selectCheckButton = new SelectCheckButton();
      selectCheckButton.ActivityParameters.ProcessID.Set(Process.Id);
      selectCheckButton.ActivityParameters.WindowTitle.Set("Main Frame");
      selectCheckButton.ActivityParameters.WindowClass.Set("awt.MainFrame");
      // The path runs frame, then Panel[1], then that panel's first Checkbox. Each [n] counts only
      // siblings of the named class, starting at 1.
      selectCheckButton.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][1]/control[@class='java.awt.Checkbox'][1]");
      selectCheckButton.ActivityParameters.IsSelected.Set(true);

      PropertyBag outputBag = selectCheckButton.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }

    [Test]
    public void TestRadioButton()
    {
      ResetTest();

      SelectCheckButton selectCheckButton = new SelectCheckButton();
      selectCheckButton.ActivityParameters.ProcessID.Set(Process.Id);
      selectCheckButton.ActivityParameters.WindowTitle.Set("Main Frame");
      selectCheckButton.ActivityParameters.WindowClass.Set("awt.MainFrame");
      // The path is identical to TestCheckBox's except for Panel[2], which is the only thing that
      // separates the two tests.
      selectCheckButton.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Panel'][2]/control[@class='java.awt.Checkbox'][1]");
      selectCheckButton.ActivityParameters.IsSelected.Set(true);

      PropertyBag outputBag = selectCheckButton.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
    }
  }
}
