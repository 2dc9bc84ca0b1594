/*
 * Holds a keyed value tagged with a PropertyType and the PropertyBag it belongs to. Every
 * constructor funnels into the three-argument one, which sets Key (validated) and Type, then has
 * SetValue coerce the given value to that type. Remove hands the property to its owning bag, and
 * Clone builds a new, unowned property from key, value and type.
 */
namespace JRunner.Tool {
	using System;
	using System.ComponentModel;
	#region Definition
	[Serializable]
	public class Property {
		#region Initialization
		/// <summary>
		/// Uses DefaultKey and an empty string; with the Object type the empty string is stored
		/// unchanged.
		/// </summary>
		public Property() :
			this(Property.DefaultKey, string.Empty, PropertyType.Object)
		{
		}
		public Property(string key) :
			this(key, string.Empty, PropertyType.Object)
		{
		}
		public Property(string key, object value) :
			this(key, value, PropertyType.Object)
		{
		}
		public Property(string key, object value, PropertyType type) {
			this.Key = key;
			this.Type = type;
			SetValue(value, type);
		}
		void SetValue(object value, PropertyType type) {
			switch (type) {
				case PropertyType.Object:
					if (value is string) {
						// Only a string equal to a plain object's ToString text ("System.Object")
						// is replaced by a fresh object; any other string is kept as given.
						if (value.ToString() == new object().ToString()) {
							this.Value = new object();
							return;
						}
						this.Value = value;
					} else this.Value = value;
					break;
				case PropertyType.PropertyBag:
					this.Value = Convert.ChangeType(value, typeof(PropertyBag));
					break;
				case PropertyType.Integer:
					// Strings go through int.Parse, so "42" becomes 42 and non-numeric text throws
					// FormatException.
					if (value is string) this.Value = int.Parse(value.ToString());
					else this.Value = Convert.ChangeType(value, typeof(int));
					break;
				case PropertyType.String:
					this.Value = Convert.ChangeType(value, typeof(string));
					break;
				case PropertyType.IntPtr:
					// String input is parsed as a 32-bit int before wrapping; int or long values
					// are widened to long first.
					if (value is string) this.Value = new IntPtr(int.Parse(value as string));
					else if (value is int || value is long) this.Value = new IntPtr(Convert.ToInt64(value));
					else this.Value = Convert.ChangeType(value, typeof(IntPtr));
					break;
				case PropertyType.Boolean:
					this.Value = Convert.ChangeType(value, typeof(bool));
					break;
				default:
					throw new NotSupportedException("The specified type is not supported.");
			}
		}
		#endregion

		#region Fields
		public const string DefaultKey = "Undefined";
		private string key;
		private object value;
		private PropertyType type;
		PropertyBag propertyBag;
		#endregion
		
		#region Properties
		public PropertyBag PropertyBag {
			get { 
				return propertyBag;
			}
			internal set {
				if (value != null) {
					// A different bag is rejected only while the current bag still contains this
					// property; null always clears the link.
					if (propertyBag != null && propertyBag != value && propertyBag.Contains(this))
						throw new InvalidOperationException("This Property already belongs to a PropertyBag.");
				}
					propertyBag = value;
			}
		}
		public string Key {
			get { 
				return key;
			}
			set {
				// Constructors also pass through here, so a null or empty key fails at
				// construction.
				if (value == null) throw new ArgumentNullException();
				if (value.Length == 0) throw new ArgumentException("Invalid Key.");
				if (this.key != value) this.key = value;
			}
		}
		[TypeConverter(typeof(StringConverter))]
		public object Value {
			get { 
				return value;
			}
			set {
				if (this.value != value) {
					this.value = value;
				}
			}
		}
		public PropertyType Type {
			get { 
				return type;
			}
			set {
				this.type = value;
			}
		}
		
		#endregion
		
		#region Methods
		public Property Clone() {
			// The value goes back through SetValue, so it is converted again against Type.
			return new Property(this.Key, this.Value, this.Type);
		}
		public override string ToString() {
			return string.Format("{{Property {0} = {1}}}", this.Key, this.Value);
		}
		/// <summary>
		/// Does nothing when the property has no bag.
		/// </summary>
		public void Remove() {
			if (this.PropertyBag != null) {
				this.PropertyBag.Remove(this);
			}
		}
		#endregion
	}
	#endregion
}
