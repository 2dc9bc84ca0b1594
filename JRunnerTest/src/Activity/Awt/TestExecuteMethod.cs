/*
 * Checks that the ExecuteMethod activity can call a Java method on the second TextField of the AWT
 * main frame and return the result. The test invokes getText with no arguments, then reads the
 * success and returnValue entries from the output property bag.
 */
using System;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Awt
{
  [TestFixture]
  public class TestExecuteMethod : AwtTestBase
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
      executeMethod.ActivityParameters.WindowClass.Set("awt.MainFrame");
      executeMethod.ActivityParameters.ComponentXpath.Set("/control[@class='awt.MainFrame'][1]/control[@class='java.awt.TextField'][2]");
      executeMethod.ActivityParameters.MethodName.Set("getText");
      // A JVM method descriptor: the empty parentheses mean no arguments, and the return type is
      // java.lang.String. This is why MethodParameters below is left empty.
      executeMethod.ActivityParameters.MethodSignature.Set("()Ljava/lang/String;");
      executeMethod.ActivityParameters.MethodParameters.Set("");

      PropertyBag outputBag = executeMethod.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      string returnValue = outputBag.GetStringValue("returnValue");
      // This test writes no text itself, so the expected value depends on the state the field is
      // in after ResetTest.
      Assert.AreEqual("textField1", returnValue);
    }
  }
}
