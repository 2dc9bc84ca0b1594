/*
 * Pins down Compare.AreEqual for nulls, nested arrays, doubles and mixed numeric types, along with
 * TypeHelper's conversions, including the IntPtr cases.
 */
using System;
using JRunner.Tool;
using NUnit.Framework;

namespace JRunner.Test.Tool
{
   /// <summary>
   /// The branches that the comments of Compare and TypeHelper name.
   /// </summary>
   [TestFixture]
   public class TestCompare
   {
      [Test]
      public void TestAreEqual()
      {
         Assert.IsTrue(Compare.AreEqual(null, null));
         Assert.IsFalse(Compare.AreEqual(null, 1));
         Assert.IsTrue(Compare.AreEqual(new object[] { 1, new[] { "a" } }, new object[] { 1, new[] { "a" } }));
         Assert.IsFalse(Compare.AreEqual(new[] { 1, 2 }, new[] { 1, 3 }));
         Assert.IsFalse(Compare.AreEqual(new[] { 1 }, new[] { 1, 2 }));
         // Multidimensional arrays are refused with an exception rather than compared.
         Assert.Throws<ArgumentException>(() => Compare.AreEqual(new int[1, 1], new int[1, 1]));
         Assert.IsTrue(Compare.AreEqual(double.NaN, double.NaN));
         Assert.IsFalse(Compare.AreEqual(double.NaN, 1d));
         // There is no tolerance: 0.1 + 0.2 differs from 0.3 in its last bits, so the sum is not
         // equal.
         Assert.IsFalse(Compare.AreEqual(0.1 + 0.2, 0.3));
         // Numbers compare by value across types, so int 5 equals long 5, but the string "5" does
         // not.
         Assert.IsTrue(Compare.AreEqual(5, 5L));
         Assert.IsFalse(Compare.AreEqual(5, 5.5));
         Assert.IsFalse(Compare.AreEqual(5, "5"));
      }

      [Test]
      public void TestConvertTo()
      {
         Assert.AreEqual(42, TypeHelper.ConvertTo<int>("42"));
         Assert.IsTrue(TypeHelper.ConvertTo<bool>("True"));
         // A value above the int range survives conversion from IntPtr to long.
         Assert.AreEqual(5000000000L, TypeHelper.ConvertTo<long>(new IntPtr(5000000000L)));
         Assert.AreEqual("7", TypeHelper.ConvertTo<string>(new IntPtr(7)));
         Assert.AreEqual(new IntPtr(7), TypeHelper.ConvertTo<IntPtr>(new IntPtr(7)));
         Assert.Throws<InvalidCastException>(() => TypeHelper.ConvertTo<IntPtr>("7"));
         Assert.IsTrue(TypeHelper.IsNumericType(IntPtr.Zero));
         Assert.IsTrue(TypeHelper.IsNumericType(DayOfWeek.Monday));
         Assert.IsFalse(TypeHelper.IsNumericType('5'));
      }
   }
}
