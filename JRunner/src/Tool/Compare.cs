/*
 * Decides value equality for arbitrary objects. AreEqual handles nulls, sends pairs of arrays to
 * CompareArrays, and sends everything else to ObjectsEqual. CompareArrays calls back into AreEqual
 * for each element, so jagged arrays nest. ObjectsEqual adds NaN handling for doubles and compares
 * mixed numeric types by their text.
 */
using System;

namespace JRunner.Tool
{
    public static class Compare
    {
        public static bool AreEqual(object value1, object value2)
        {
            bool success = true;

            if (value1 == null &&
                value2 == null)
            {
                success = true;
            }
            else if (value1 == null ||
                     value2 == null)
            {
                success = false;
            }
            else if (value1.GetType().IsArray &&
                     value2.GetType().IsArray)
            {
                // Two arrays are compared element by element rather than by reference, so two
                // distinct int[] {1, 2} instances count as equal.
                success = CompareArrays(value1 as Array, value2 as Array);
            }
            else if (!ObjectsEqual(value1, value2))
            {
                success = false;
            }

            return success;
        }

        public static bool CompareArrays(Array array1, Array array2)
        {
            bool success = true;

            // Once the length check passes, min equals both lengths; it only bounds the loop.
            int min = Math.Min(array1.Length, array2.Length);
            if (array1.Length != array2.Length)
            {
                success = false;
            }
            else if (array1.Rank != array2.Rank)
            {
                success = false;
            }
            else
            {
                // Equal-rank multi-dimensional arrays reach this point and raise an exception
                // instead of returning a result.
                if (array1.Rank != 1 ||
                    array2.Rank != 1)
                {
                    throw new ArgumentException("Multi-dimension array comparison is not supported.");
                }

                for (int i = 0; i < min; i++)
                {
                    // The first unequal element ends the loop, and elements go through AreEqual so
                    // that nested arrays recurse.
                    if (!AreEqual(array1.GetValue(i), array2.GetValue(i)))
                    {
                        success = false;
                        break;
                    }
                }
            }

            return success;
        }

        public static bool ObjectsEqual(object value1, object value2)
        {
            bool success = false;

            if (value1 == null &&
                value2 == null)
            {
                success = true;
            }
            else if (value1 == null ||
                     value2 == null)
            {
                success = false;
            }
            else if (value1 is double && value2 is double)
            {
                // Two NaN values count as equal here, although NaN == NaN is false for doubles.
                if (double.IsNaN((double)value1) &&
                    double.IsNaN((double)value2))
                {
                    success = true;
                }
                else if (double.IsInfinity((double)value1) ||
                         double.IsNaN((double)value1) ||
                         double.IsNaN((double)value2))
                {
                    success = value1.Equals(value2);
                }
                else
                {
                    // A tolerance of zero means only exactly equal finite doubles match; 0.1 + 0.2
                    // against 0.3 gives false.
                    success = Math.Abs((double)value1 - (double)value2) <= 0d;
                }
            }
            else if (value1.GetType() != value2.GetType() &&
                     TypeHelper.IsNumericType(value1) &&
                     TypeHelper.IsNumericType(value2))
            {
                // Numbers of different runtime types, when TypeHelper classes both as numeric, are
                // matched by their string forms. For example, int 5 and long 5 both give "5" and
                // count as equal.
                string str1 = value1.ToString();
                string str2 = value2.ToString();
                success = str1.Equals(str2);
            }
            else
            {
                // Same-type and non-numeric values fall back to the type's own Equals override.
                success = value1.Equals(value2);
            }

            return success;
        }
    }
}
