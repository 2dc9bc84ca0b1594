using System;

namespace JRunner.Tool 
{
	/// <summary>
	/// TypeHelper provides utility methods dealing with Type. 
	/// </summary>
	public static class TypeHelper
	{
		/// <summary>
		/// Determines whether the specified value is a number.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		/// 	<c>true</c> if the specified value is a number; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsNumericType(object value)
		{
			// Enums and IntPtr count as numeric here, so callers may pass handles and enum values
			// through the same path as plain numbers. Boolean, char and string values return
			// false.
			bool valid = false;
			if (value != null)
			{
				if (value is System.Byte || value is System.SByte)
				{
					valid = true;
				}
				else if (value is System.Decimal)
				{
					valid = true;
				}
				else if (value is System.Double || value is System.Single)
				{
					valid = true;
				}
				else if (value is System.Int32 || value is System.UInt32)
				{
					valid = true;
				}
				else if (value is System.Int64 || value is System.UInt64)
				{
					valid = true;
				}
				else if (value is System.Int16 || value is System.UInt16)
				{
					valid = true;
				} 
				else if (value is Enum) 
				{
					valid = true;
				} 
				else if (value is IntPtr)
				{
					valid = true;
				}
			}
			return valid;
		}


		/// <summary>
		/// Made for converting IronPython datatypes to CLR datatypes.
		/// </summary>
		/// <typeparam name="T">CLR datatype.</typeparam>
		/// <param name="value">Input value.</param>
		/// <returns>Converted value of Type T.</returns>
		public static T ConvertTo<T>(object value)
		{
			// Convert things that normally cannot be converted using
			// the Convert class, but it can be manually converted to
			// a base type.
			object tempValue = value;
			// IntPtr has no Convert support, so it is widened to a 64-bit integer first; a handle
			// then converts like any Int64.
			if (value is IntPtr) 
			{
				value = ((IntPtr)value).ToInt64();
			}
			
			// The value is boxed as the target type before the final cast; unboxing only succeeds
			// when the runtime type matches T exactly.
			if (typeof(bool).Equals(typeof(T)))
			{
				tempValue = Convert.ToBoolean(value);
			}
			else if (typeof(Byte).Equals(typeof(T)))
			{
				tempValue = Convert.ToByte(value);
			}
			else if (typeof(char).Equals(typeof(T)))
			{
				tempValue = Convert.ToChar(value);
			}
			else if (typeof(DateTime).Equals(typeof(T)))
			{
				tempValue = Convert.ToDateTime(value);
			}
			else if (typeof(decimal).Equals(typeof(T)))
			{
				tempValue = Convert.ToDecimal(value);
			}
			else if (typeof(double).Equals(typeof(T)))
			{
				tempValue = Convert.ToDouble(value);
			}
			else if (typeof(Int16).Equals(typeof(T)))
			{
				tempValue = Convert.ToInt16(value);
			}
			else if (typeof(Int32).Equals(typeof(T)))
			{
				tempValue = Convert.ToInt32(value);
			}
			else if (typeof(Int64).Equals(typeof(T)))
			{
				tempValue = Convert.ToInt64(value);
			}
			else if (typeof(SByte).Equals(typeof(T)))
			{
				tempValue = Convert.ToSByte(value);
			}
			else if (typeof(sbyte).Equals(typeof(T)))
			{
				tempValue = Convert.ToSByte(value);
			}
			else if (typeof(float).Equals(typeof(T)))
			{
				tempValue = Convert.ToSingle(value);
			}
			else if (typeof(String).Equals(typeof(T)))
			{
				tempValue = Convert.ToString(value);	
			}
			else if (typeof(UInt16).Equals(typeof(T)))
			{
				tempValue = Convert.ToUInt16(value);
			}
			else if (typeof(UInt32).Equals(typeof(T)))
			{
				tempValue = Convert.ToUInt32(value);
			}
			else if (typeof(UInt64).Equals(typeof(T)))
			{
				tempValue = Convert.ToUInt64(value);
			}
			else if (typeof(ulong).Equals(typeof(T)))
			{
				tempValue = Convert.ToUInt64(value);
			}
				
			// If T is none of the listed types, tempValue is still the original object, and this
			// cast throws InvalidCastException unless the value already is a T. A null value gives
			// default(T) for value types through Convert, but a null passed straight through here
			// fails for non-nullable T.
			return (T)tempValue;
		}
	}
	
}
