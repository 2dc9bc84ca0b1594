/*
 * Checks that GetXml can dump the Swing main frame and that its output is well-formed XML. The
 * test asserts success and then loads the xml output into an XmlDocument.
 */
using System.Xml;
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestGetXml : SwingTestBase
  {
    public TestGetXml()
    {
    }
    
    [Test]
    public void Test()
    {
      ResetTest();

      GetXml getXml = new GetXml();
      getXml.ActivityParameters.ProcessID.Set(Process.Id);
      getXml.ActivityParameters.WindowTitle.Set("Main Frame");
      getXml.ActivityParameters.WindowClass.Set("swing.MainFrame");
      
      PropertyBag outputBag = getXml.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      XmlDocument xmlDoc = new XmlDocument();
      // LoadXml throws on malformed input, which fails the test. The content itself is not
      // inspected.
      xmlDoc.LoadXml(outputBag.GetStringValue("xml"));
    }
  }
}
