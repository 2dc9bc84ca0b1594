/*
 * Checks that GetComboItem reads an entry of the AWT main frame's first Choice, both with an
 * explicit index and without one. The ResetTest override runs the base reset and then selects
 * index 1 with SelectComboItem. Both tests call it first, so they start from the same selection.
 * Both expect index 1 and the text 'item 2', so their results should match.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt
{
  [TestFixture]
  public class TestGetComboItem : AwtTestBase
  {
    public TestGetComboItem()
    {
    }

    /// <summary>
    /// The base reset runs before the selection below, so the Choice selection is the last change
    /// made before each test reads the control.
    /// </summary>
    protected override void ResetTest()
    {
      base.ResetTest();

      SelectComboItem selectComboItem = new SelectComboItem();
      selectComboItem.ActivityParameters.ProcessID.Set(Process.Id);
      selectComboItem.ActivityParameters.WindowTitle.Set("Main Frame");
      selectComboItem.ActivityParameters.WindowClass.Set("awt.MainFrame");
      selectComboItem.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Choice'][1]");
      // The tests read index 1 back as 'item 2', so positions count from zero: index 1 is the
      // second entry.
      selectComboItem.ActivityParameters.Index.Set(1);
      selectComboItem.Execute();
    }

    [Test]
    public void TestWithIndex()
    {
      ResetTest();
      
      GetComboItem getComboItem = new GetComboItem();
      getComboItem.ActivityParameters.ProcessID.Set(Process.Id);
      getComboItem.ActivityParameters.WindowTitle.Set("Main Frame");
      getComboItem.ActivityParameters.WindowClass.Set("awt.MainFrame");
      getComboItem.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Choice'][1]");
      // With Index given, the result must be the entry at that position. Here that is the same
      // entry ResetTest selected.
      getComboItem.ActivityParameters.Index.Set(1);

      PropertyBag outputBag = getComboItem.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      int index = outputBag.GetIntValue("index");
      Assert.AreEqual(1, index);
      string itemText = outputBag.GetStringValue("itemText");
      Assert.AreEqual("item 2", itemText);
    }

    [Test]
    public void TestWithoutIndex()
    {
      ResetTest();
      
      // No Index is set, yet the test expects index 1 and 'item 2'. That is the entry ResetTest
      // selected, so without an index the activity is expected to report the current selection.
      GetComboItem getComboItem = new GetComboItem();
      getComboItem.ActivityParameters.ProcessID.Set(Process.Id);
      getComboItem.ActivityParameters.WindowTitle.Set("Main Frame");
      getComboItem.ActivityParameters.WindowClass.Set("awt.MainFrame");
      getComboItem.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.Choice'][1]");

      PropertyBag outputBag = getComboItem.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      int index = outputBag.GetIntValue("index");
      Assert.AreEqual(1, index);
      string itemText = outputBag.GetStringValue("itemText");
      Assert.AreEqual("item 2", itemText);
    }
  }
}
