/*
 * Checks that ExecuteMethod can invoke getText on the first JTextField of the Swing main frame and
 * return its result. The field is reached through the frame's JRootPane, JLayeredPane and JPanel.
 * The test expects success and a returnValue of 'jTextField1'.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestExecuteMethod : SwingTestBase
  {
    public TestExecuteMethod()
    {
    }

    [Test]
    public void Test()
    {
      ResetTest();

      ExecuteMethod executeMethod = new ExecuteMethod();
      executeMethod.ActivityParameters.ProcessID.Set(Process.Id);
      executeMethod.ActivityParameters.WindowTitle.Set("Main Frame");
      executeMethod.ActivityParameters.WindowClass.Set("swing.MainFrame");
      executeMethod.ActivityParameters.ComponentXpath.Set("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JTextField'][1]");
      executeMethod.ActivityParameters.MethodName.Set("getText");
      // A JVM descriptor for a method with no arguments that returns java.lang.String. This
      // matches the empty MethodParameters set below.
      executeMethod.ActivityParameters.MethodSignature.Set("()Ljava/lang/String;");
      executeMethod.ActivityParameters.MethodParameters.Set("");

      PropertyBag outputBag = executeMethod.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      string returnValue = outputBag.GetStringValue("returnValue");
      // No text is set in this test, so the expected value depends on the field's state after
      // ResetTest.
      Assert.AreEqual("jTextField1", returnValue);
    }
  }
}
