/*
 * Runs the GetXml activity against the AWT frame of the Java application that the fixture launches
 * once, in its one-time setup. It checks that the activity reports success and that the returned
 * "xml" text parses as XML.
 */
using JRunner.Activity;
using JRunner.Tool;
using NUnit.Framework;
using System.Xml;

namespace JRunner.Test.Activity.Awt
{
   /// <summary>
   /// Tests for 'GetXml' activity.
   /// </summary>
   [TestFixture]
   public class TestGetXml : AwtTestBase
   {
      public TestGetXml()
      {
      }

      [Test]
      public void Test()
      {
         this.ResetTest();
         var act = new GetXml();
         act.ActivityParameters.ProcessID.Set(this.Process.Id);
         act.ActivityParameters.WindowTitle.Set("Main Frame");
         act.ActivityParameters.WindowClass.Set("awt.MainFrame");
         var result = act.Execute();
         bool success = result.GetBoolValue("success");
         Assert.IsTrue(success);
         var xmlDoc =  new XmlDocument();
         // LoadXml throws on malformed text, and that exception is what fails the test. No element
         // or attribute of the parsed document is checked.
         xmlDoc.LoadXml(result.GetStringValue("xml"));
      }
   }
}
