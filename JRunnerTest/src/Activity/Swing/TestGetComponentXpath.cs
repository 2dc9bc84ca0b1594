/*
 * Checks the reverse of the other activity tests. Given the point X 150, Y 100 in the Swing main
 * frame, GetComponentXpath should return the XPath of the component at that point. The expected
 * answer is the fourth JButton under the frame's JPanel, in the same path format the other tests
 * pass in.
 */
using NUnit.Framework;
using JRunner.Activity;
using JRunner.Tool;

namespace JRunner.Test.Activity.Swing
{
  [TestFixture]
  public class TestGetComponentXpath : SwingTestBase
  {
    public TestGetComponentXpath()
    {
    }
    
    [Test]
    public void Test()
    {
      ResetTest();

      GetComponentXpath getComponentXpath = new GetComponentXpath();
      getComponentXpath.ActivityParameters.ProcessID.Set(Process.Id);
      getComponentXpath.ActivityParameters.WindowTitle.Set("Main Frame");
      getComponentXpath.ActivityParameters.WindowClass.Set("swing.MainFrame");
      getComponentXpath.ActivityParameters.X.Set(150);
      // These fixed coordinates tie the expected path below to the test application's layout.
      getComponentXpath.ActivityParameters.Y.Set(100);
      
      PropertyBag outputBag = getComponentXpath.Execute();
      bool success = outputBag.GetBoolValue("success");
      Assert.IsTrue(success);
      string componentXpath = outputBag.GetStringValue("componentXpath");
      Assert.AreEqual("/control[@class='swing.MainFrame'][1]/control[@class='javax.swing.JRootPane'][1]/control[@class='javax.swing.JLayeredPane'][1]/control[@class='javax.swing.JPanel'][1]/control[@class='javax.swing.JButton'][4]", componentXpath);
    }
  }
}
