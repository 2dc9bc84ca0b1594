using JRunner.Tool;
using NUnit.Framework;

namespace JRunner.Test.Tool
{
   /// <summary>
   /// Data and new PropertyBag(string) are the two ends of what crosses to JavaHook and back.
   /// </summary>
   [TestFixture]
   public class TestPropertyBag
   {
      [Test]
      public void TestRoundTrip()
      {
         PropertyBag inner = new PropertyBag();
         inner.Add("cells", "/?;/|;a//b");
         PropertyBag bag = new PropertyBag();
         bag.Add("key/=;|", "value/|;/?;//");
         bag.Add("empty", "");
         bag.Add("nothing", null);
         bag.Add("inner", inner);

         PropertyBag copy = new PropertyBag(bag.Data);

         Assert.IsNull(copy.ParsingException);
         Assert.AreEqual(4, copy.Count);
         Assert.AreEqual("value/|;/?;//", copy.GetValue("key/=;|"));
         Assert.AreEqual("", copy.GetValue("empty"));
         Assert.IsNull(copy.GetValue("nothing"));
         Assert.AreEqual("/?;/|;a//b", copy.GetBagValue("inner").GetStringValue("cells"));
      }

      [Test]
      public void TestMalformed()
      {
         // A record without a key is skipped and reported; the records after it still parse.
         PropertyBag bag = new PropertyBag("/=;lost/|;kept/=;1/|;");
         Assert.IsInstanceOf<System.ArgumentException>(bag.ParsingException);
         Assert.AreEqual(1, bag.Count);
         Assert.AreEqual(1, bag.GetIntValue("kept"));
      }

      [Test]
      public void TestChangeKey()
      {
         PropertyBag bag = new PropertyBag("a", 1, "c", 2);
         bag.ChangeKey("a", "b");
         Assert.AreEqual(1, bag.GetIntValue("b"));
         Assert.IsFalse(bag.Contains("a"));

         // A key already in use is refused, and the member keeps its key.
         Assert.Throws<System.ArgumentException>(() => bag.ChangeKey("b", "c"));
         Assert.AreEqual(new[] { "b", "c" }, bag.GetKeys());
      }

      [Test]
      public void TestPathDefault()
      {
         PropertyBag fallback = new PropertyBag();
         PropertyBag bag = new PropertyBag();
         Assert.AreEqual("none", bag.GetValue(new[] { "a", "b" }, "none"));
         Assert.AreSame(fallback, bag.GetBagValue(new[] { "a", "c" }, fallback));
      }
   }
}
