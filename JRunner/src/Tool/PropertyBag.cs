using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;


namespace JRunner.Tool
{
    /// <summary>
    /// Implements an extensible collection of name-value pairs with heterogeneous value types allowed.
    /// </summary>
    [Serializable]
    public class PropertyBag
      : KeyedCollection<string, Property>
    {
        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the PropertyBag class.
        /// </summary>
        public PropertyBag()
          : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PropertyBag class.
        /// </summary>
        /// <param name="propertyBag">
        /// A PropertyBag with members that should be copied to the new instance.
        /// </param>
        public PropertyBag(PropertyBag propertyBag)
          : this()
        {
            // A null source throws on its SyncRoot; a duplicate key from the source overwrites
            // through Add.
            this.CopyFrom(propertyBag);
        }

        /// <summary>
        /// Initializes a new instance of the PropertyBag class.
        /// </summary>
        /// <param name="keyValuePairs">
        /// A collection of alternating key/value combinations used to initialize the PropertyBag.
        /// </param>
        public PropertyBag(params object[] keyValuePairs)
          : this()
        {
            // Keys must be strings or the cast throws; with an odd count, the last item is
            // ignored.
            this.AddRange(keyValuePairs);
        }

        /// <summary>
        /// Initializes a new instance of the PropertyBag class from a collection of Property objects.
        /// </summary>
        /// <param name="properties">A Property collection.</param>
        public PropertyBag(Property[] properties)
          : this()
        {
            this.AddRange(properties);
        }

        /// <summary>
        /// Initializes a new instance of the PropertyBag class from serialized data.
        /// </summary>
        /// <param name="data">
        /// Output from a PropertyBag Data property.
        /// </param>
        public PropertyBag(string data)
          : this()
        {
            // Parse failures are recorded in ParsingException rather than thrown, so callers must
            // check that property.
            this.Deserialize(data);
        }

        /// <summary>
        /// Initializes a new instance of the PropertyBag class from a dictionary object.
        /// </summary>
        /// <param name="dictionary">An IDictionary object.</param>
        public PropertyBag(System.Collections.IDictionary dictionary)
          : this()
        {
            this.AddRange(dictionary);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a human-readable version of the structure.
        /// </summary>
        /// <param name="bag">The PropertyBag to format.</param>
        /// <returns>A human-readable representation of a PropertyBag.</returns>
        public static string Format(PropertyBag bag)
        {
            return Format(bag, false);
        }

        /// <summary>
        /// Creates a human-readable version of the structure.
        /// </summary>
        /// <param name="bag">The PropertyBag to format.</param>
        /// <param name="showTypes">When true, the types of the contained objects are emitted.</param>
        public static string Format(PropertyBag bag, bool showTypes)
        {
            return FormatInternal(bag, 0, showTypes);
        }

        /// <summary>
        /// Adds alternating key/value combinations.
        /// </summary>
        /// <param name="keyValuePairs">Alternating keys and values.</param>
        public virtual void AddRange(params object[] keyValuePairs)
        {
            // The bound Length - 1 skips a trailing key that has no value, e.g. 5 items give 2
            // pairs.
            for (int i = 0; i < (keyValuePairs.Length - 1); i += 2)
            {
                string key = (string)keyValuePairs[i];
                object value = keyValuePairs[i + 1];
                this.Add(key, value);
            }
        }

        /// <summary>
        /// Adds the members of another PropertyBag.
        /// </summary>
        /// <param name="propertyBag">The PropertyBag whose members are added.</param>
        public virtual void AddRange(PropertyBag propertyBag)
        {
            if (propertyBag != null)
            {
                // Items is the inner list, so this calls the IList overload and the Property
                // objects themselves are re-parented rather than copied.
                this.AddRange(propertyBag.Items);
            }
        }

        /// <summary>
        /// Copies the keys and values of another PropertyBag into this one.
        /// </summary>
        /// <param name="propertyBag">The source PropertyBag.</param>
        public virtual void CopyFrom(PropertyBag propertyBag)
        {
            // The lock is on the source; this bag takes its own lock inside Add.
            lock (propertyBag.SyncRoot)
            {
                foreach (Property item in propertyBag)
                {
                    this.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Copies the keys and values of this PropertyBag into another one.
        /// </summary>
        /// <param name="propertyBag">The target PropertyBag.</param>
        public virtual void CopyTo(PropertyBag propertyBag)
        {
            lock (this.SyncRoot)
            {
                foreach (Property item in this)
                {
                    propertyBag.Add(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Adds a list of Property objects.
        /// </summary>
        /// <param name="properties">The properties to add.</param>
        public virtual void AddRange(IList<Property> properties)
        {
            // Locks the list object itself, since IList has no SyncRoot of its own.
            lock (properties)
            {
                foreach (Property property in properties)
                {
                    this.Add(property);
                }
            }
        }

        /// <summary>
        /// Adds an array of Property objects.
        /// </summary>
        /// <param name="properties">The properties to add.</param>
        public virtual void AddRange(Property[] properties)
        {
            lock (properties.SyncRoot)
            {
                foreach (Property property in properties)
                {
                    this.Add(property);
                }
            }
        }

        /// <summary>
        /// Adds the entries of a dictionary.
        /// </summary>
        /// <param name="dictionary">A dictionary with string keys.</param>
        public virtual void AddRange(System.Collections.IDictionary dictionary)
        {
            lock (dictionary.SyncRoot)
            {
                foreach (string key in dictionary.Keys)
                {
                    this.Add(key, dictionary[key]);
                }
            }
        }

        /// <summary>
        /// Adds a name-value pair to the PropertyBag if the name is not already used, otherwise the value replaces that of the existing item.
        /// </summary>
        /// <param name="key">Name (key) of the property.</param>
        /// <param name="value">Value of the property.</param>
        public virtual void Add(string key, object value)
        {
            Property property = new Property(key, value);
            this.Add(property);
        }

        /// <summary>
        /// Adds a Property to the PropertyBag if the Key is not already used, otherwise the Value replaces that of the existing item.
        /// </summary>
        /// <param name="property">A Property.</param>
        public virtual void Add(Property property)
        {
            // The Property is re-parented before key validation, so an invalid key still leaves
            // its owner changed to this bag.
            property.PropertyBag = this;
            this.ValidateKey(property.Key);
            lock (this.SyncRoot)
            {
                // When the key already exists, only the value is copied across; the passed
                // Property is not stored and the existing one keeps its identity.
                if (this.Contains(property.Key))
                {
                    // Key comparison ignores case, so "Index" updates an existing "index" entry.
                    this.Dictionary[property.Key].Value = property.Value;
                }
                else
                {
                    base.Add(property);
                }
            }
        }

        /// <summary>
        /// Changes the key of an existing member.
        /// </summary>
        /// <param name="oldKey">The current key.</param>
        /// <param name="newKey">The new key.</param>
        public void ChangeKey(string oldKey, string newKey)
        {
            Property property = this[oldKey];
            // The dictionary key is changed first, while the Property still holds the old key that
            // ChangeItemKey looks it up by; a new key that is already used throws there and
            // leaves both unchanged.
            this.ChangeItemKey(property, newKey);
            property.Key = newKey;
        }

        /// <summary>
        /// Creates a human-readable version of the structure.
        /// </summary>
        /// <returns>A human-readable representation of a PropertyBag.</returns>
        public string Format()
        {
            return this.Format(false);
        }

        /// <summary>
        /// Creates a human-readable version of the structure.
        /// </summary>
        /// <param name="showTypes">
        /// When true, the emitted output will contain the types of the objects contained in the PropertyBag.
        /// </param>
        public string Format(bool showTypes)
        {
            return Format(this, showTypes);
        }

        /// <summary>
        /// Gets the Property stored with a given name.
        /// </summary>
        public virtual Property this[string key]
        {
            get
            {
                // If not found, create it
                if (!this.Contains(key))
                {
                    this.Add(key, null);
                }

                // Uses the base indexer so the lookup does not recurse back into this one.
                return base[key];
            }

            set
            {
                // The setter ignores the key argument and stores by the value's own Key.
                this.Add(value);
            }
        }

        /// <summary>
        /// Gets the contained PropertyBag that matches a given name, or null.
        /// </summary>
        public PropertyBag GetBagValue(string key)
        {
            return this.GetBagValue(key, null);
        }

        /// <summary>
        /// Gets the contained PropertyBag matching a given name or returns a given default PropertyBag.
        /// </summary>
        public PropertyBag GetBagValue(string key, PropertyBag defaultValue)
        {
            return this.GetValue(key, defaultValue) as PropertyBag;
        }

        /// <summary>
        /// Gets the contained PropertyBag that matches a given name path, or null.
        /// </summary>
        public PropertyBag GetBagValue(string[] keyPath)
        {
            return this.GetBagValue(keyPath, null);
        }

        /// <summary>
        /// Gets the contained PropertyBag matching a given name path or returns a given default PropertyBag.
        /// </summary>
        public PropertyBag GetBagValue(string[] keyPath, PropertyBag defaultValue)
        {
            return this.GetValue(keyPath, defaultValue) as PropertyBag;
        }

        /// <summary>
        /// Gets the contained PropertyBag that matches a given name path, or null.
        /// </summary>
        public PropertyBag GetBagValue(StringCollection keyPath)
        {
            return this.GetBagValue(keyPath, null);
        }

        /// <summary>
        /// Gets the contained PropertyBag matching a given name path or returns a given default PropertyBag.
        /// </summary>
        public PropertyBag GetBagValue(StringCollection keyPath, PropertyBag defaultValue)
        {
            return this.GetValue(keyPath, defaultValue) as PropertyBag;
        }

        /// <summary>
        /// Gets an integer value contained in the PropertyBag that matches a given name, or 0 if not found.
        /// </summary>
        public int GetIntValue(string key)
        {
            // Passing null makes a missing key convert to 0 through Convert.ToInt32.
            return this.GetIntValue(key, null);
        }

        /// <summary>
        /// Gets an integer value contained in the PropertyBag matching a given name or returns a given default value.
        /// </summary>
        public int GetIntValue(string key, int? defaultValue)
        {
            // A string value is parsed, and a non-numeric one throws FormatException.
            return System.Convert.ToInt32(this.GetValue(key, defaultValue));
        }

        /// <summary>
        /// Gets a string value contained in the PropertyBag that matches a given name, or an empty string if not found.
        /// </summary>
        public string GetStringValue(string key)
        {
            return this.GetStringValue(key, null);
        }

        /// <summary>
        /// Gets a string value contained in the PropertyBag matching a given name or returns a given default value.
        /// </summary>
        public string GetStringValue(string key, string defaultValue)
        {
            // A missing key with a null default becomes an empty string.
            return System.Convert.ToString(this.GetValue(key, defaultValue));
        }

        /// <summary>
        /// Gets an IntPtr value contained in the PropertyBag that matches a given name, or IntPtr.Zero if not found.
        /// </summary>
        public IntPtr GetIntPtrValue(string key)
        {
            return this.GetIntPtrValue(key, null);
        }

        /// <summary>
        /// Gets an IntPtr value contained in the PropertyBag matching a given name or returns a given default value.
        /// </summary>
        public IntPtr GetIntPtrValue(string key, System.IntPtr? defaultValue)
        {
            // When the key exists this default is overwritten by either branch; the value read
            // below decides the result.
            IntPtr result = defaultValue.GetValueOrDefault();
            object value = this.GetValue(key, defaultValue);
            if (value is IntPtr)
            {
                result = (IntPtr)value;
            }
            else
            {
                // Non-IntPtr values go through Int32, so values beyond 32 bits overflow even on
                // 64-bit.
                result = new IntPtr(System.Convert.ToInt32(value));
            }
            return result;
        }

        /// <summary>
        /// Gets a bool value contained in the PropertyBag that matches a given name, or false if not found.
        /// </summary>
        public bool GetBoolValue(string key)
        {
            return this.GetBoolValue(key, null);
        }

        /// <summary>
        /// Gets a bool value contained in the PropertyBag matching a given name or returns the given default value.
        /// </summary>
        public bool GetBoolValue(string key, bool? defaultValue)
        {
            object value = this.GetValue(key, defaultValue);
            bool result;
            if (value is string)
            {
                // Strings go through bool.Parse, so "true" and "False" work but "1" throws.
                result = bool.Parse(value.ToString());
            }
            else if (value == null)
            {
                result = false;
            }
            else
            {
                // Any other non-bool type throws InvalidCastException.
                result = (bool)value;
            }

            return result;
        }

        /// <summary>
        /// Gets an object stored in the PropertyBag with a given name, or null.
        /// </summary>
        public object GetValue(string key)
        {
            return this.GetValue(key, null);
        }

        /// <summary>
        /// Gets an object stored in the PropertyBag matching a given name or returns a given default value.
        /// </summary>
        public object GetValue(string key, object defaultValue)
        {
            // The indexer adds a missing key, so this read has the side effect of inserting the
            // key.
            Property property = this[key];
            object result = defaultValue;
            if (property.Value == null)
            {
                // The default is written back into the bag, so later reads return it even without
                // a default and it is included in Data.
                property.Value = result;
            }
            else
            {
                result = property.Value;
            }
            return result;
        }

        /// <summary>
        /// Gets, with path matching, an object stored in the PropertyBag with a given name, or null.
        /// </summary>
        public object GetValue(string[] keyPath)
        {
            return this.GetValue(keyPath, null);
        }

        /// <summary>
        /// Gets, with path matching, an object stored in the PropertyBag matching a given name path.
        /// </summary>
        public object GetValue(string[] keyPath, object defaultValue)
        {
            object result = defaultValue;

            if (keyPath != null && keyPath.Length > 0)
            {
                StringCollection keys = new StringCollection();
                keys.AddRange(keyPath);
                result = this.GetValue(keys, defaultValue);
            }

            return result;
        }

        /// <summary>
        /// Gets an object stored in the PropertyBag with a given name or name path, or null.
        /// </summary>
        public object GetValue(StringCollection keyPath)
        {
            return this.GetValue(keyPath, null);
        }

        /// <summary>
        /// Gets, with path matching, an object stored in the PropertyBag matching a given name or returns a given default value.
        /// </summary>
        public object GetValue(StringCollection keyPath, object defaultValue)
        {
            object result = defaultValue;
            // A null or empty path gives a null property, and a path with no value gives a null
            // value; either makes the default the result.
            Property property = this.ItemAt(keyPath);
            if ((property != null) && (property.Value != null))
            {
                result = property.Value;
            }
            return result;
        }

        /// <summary>
        /// Returns the Property for a given key.
        /// </summary>
        public Property ItemAt(string key)
        {
            return this[key];
        }

        /// <summary>
        /// Returns the Property that matches a given name path, or null.
        /// </summary>
        public Property ItemAt(string[] keyPath)
        {
            StringCollection keys = new StringCollection();
            keys.AddRange(keyPath);
            return this.ItemAt(keys);
        }

        /// <summary>
        /// Returns the Property that matches a given name path, or null.
        /// </summary>
        public Property ItemAt(StringCollection keyPath)
        {
            Property property = null;
            if (keyPath != null && keyPath.Count > 0)
            {
                // Works on a copy so removing the head does not change the caller's collection.
                StringCollection clone = CloneStringCollection(keyPath);
                string key = clone[0];
                // Walking the path creates any missing keys along the way.
                property = this[key];
                clone.RemoveAt(0);
                if (clone.Count > 0)
                {
                    if (property.Value is PropertyBag)
                    {
                        property = (property.Value as PropertyBag).ItemAt(clone);
                    }
                    else if (property.Value == null)
                    {
                        // A null intermediate value is replaced by a new nested bag, so a lookup
                        // builds the whole path; e.g. ["a","b"] on an empty bag creates a -> {b =
                        // null}.
                        property.Value = new PropertyBag();
                        property = (property.Value as PropertyBag).ItemAt(clone);
                    }
                    else
                    {
                        // A non-bag value in the middle of the path ends the walk with null and is
                        // left untouched.
                        property = null;
                    }
                }
            }
            return property;
        }

        /// <summary>
        /// Returns an array containing the keys (names) for each item in this PropertyBag.
        /// </summary>
        public string[] GetKeys()
        {
            StringCollection keys = new StringCollection();
            foreach (Property property in this)
            {
                keys.Add(property.Key);
            }

            string[] results = new string[keys.Count];
            keys.CopyTo(results, 0);
            return results;
        }

        public override string ToString()
        {
            return string.Format("{{PropertyBag Count={0}}}", this.Count);
        }

        /// <summary>
        /// Removes the object (by setting its value to null) with a given name.  The named item is preserved.
        /// </summary>
        public void Reset(string key)
        {
            if (this.Contains(key))
            {
                // The entry stays in the bag and is written as the null marker when serialized.
                this[key].Value = null;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Remove an element.
        /// </summary>
        /// <param name="index">Index of the element to remove (0-based).</param>
        protected override void RemoveItem(int index)
        {
            // Reads through the int indexer of Collection, not the creating string indexer.
            Property item = this[index];
            lock (this.SyncRoot)
            {
                base.RemoveItem(index);
            }
            // Detaching happens after removal so the item no longer refers to this bag.
            item.PropertyBag = null;
        }

        /// <summary>
        /// Get the name (key) of the element indicated.
        /// </summary>
        protected override string GetKeyForItem(Property item)
        {
            return item.Key;
        }

        /// <summary>
        /// Serializes the members into a string that can be parsed by Deserialize.
        /// </summary>
        protected virtual string Serialize()
        {
            StringBuilder serialized = new StringBuilder();
            // Every token is the prefix, a character, then the suffix; e.g. the pair separator is
            // "/=;" and the record separator is "/|;".
            string keyValueDelimiter = string.Format("{0}{1}{2}", encodingPrefix, pairDelimiter, encodingSuffix);
            string recordDelimiter = string.Format("{0}{1}{2}", encodingPrefix, PropertyBag.recordDelimiter, encodingSuffix);
            string slashEscape = string.Format("{0}{1}{2}", encodingPrefix, encodingPrefix, encodingSuffix);
            string nullEscape = string.Format("{0}{1}{2}", encodingPrefix, nullMarker, encodingSuffix);
            string encodingPrefixString = string.Format("{0}", encodingPrefix);
            lock (SyncRoot)
            {
                foreach (Property item in this.Items)
                {
                    // Escaping "/" as "//;" keeps a literal slash from starting a false
                    // delimiter; e.g. "a/b" becomes "a//;b".
                    string key = item.Key.Replace(encodingPrefixString, slashEscape);
                    string value = string.Empty;
                    if (item.Value is PropertyBag)
                    {
                        // A nested bag is written as its own Data with slashes escaped again, so
                        // it can be told apart from the outer delimiters.
                        value = (item.Value as PropertyBag).Data;
                        value = value.Replace(encodingPrefixString, slashEscape);
                    }
                    else if (item.Value == null)
                    {
                        // Null is written as "/?;", which is different from an empty string.
                        value = nullEscape;
                    }
                    else
                    {
                        // Values are stored only as ToString text; types other than strings and
                        // nested bags come back as strings.
                        value = item.Value.ToString();
                        value = value.Replace(encodingPrefixString, slashEscape);
                    }

                    string setting = string.Format("{0}{1}{2}{3}", key, keyValueDelimiter, value, recordDelimiter);
                    serialized.Append(setting);
                }
            }
            return serialized.ToString();
        }

        /// <summary>
        /// Replaces the members with those parsed from serialized data.
        /// </summary>
        /// <param name="data">Serialized data.</param>
        protected virtual void Deserialize(string data)
        {
            // The raw input is kept for RawData even when parsing later fails.
            this.rawData = data;
            this.parsingException = null;
            // Clearing first means an existing bag is replaced, not merged.
            this.Clear();
            string[] keyValueDelimiter = { string.Format("{0}{1}{2}", encodingPrefix, pairDelimiter, encodingSuffix) };
            string[] recordDelimiter = { string.Format("{0}{1}{2}", encodingPrefix, PropertyBag.recordDelimiter, encodingSuffix) };
            string slashEscape = string.Format("{0}{1}{2}", encodingPrefix, encodingPrefix, encodingSuffix);
            string nullEscape = string.Format("{0}{1}{2}", encodingPrefix, nullMarker, encodingSuffix);
            string encodingPrefixString = string.Format("{0}", encodingPrefix);
            if (data != null)
            {
                string[] properties = null;
                try
                {
                    // Empty records are dropped, so a trailing "/|;" or empty input gives an empty
                    // bag.
                    properties = data.Split(recordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                }
                catch (Exception ex)
                {
                    if (this.parsingException == null)
                    {
                        this.parsingException = ex;
                    }
                }
                if (this.parsingException == null)
                {
                    foreach (string setting in properties)
                    {
                        try
                        {
                            // A value containing another unescaped pair delimiter splits into more
                            // parts, and only the first two are used.
                            string[] pair = setting.Split(keyValueDelimiter, StringSplitOptions.None);
                            // Parse key
                            string key = pair[0];
                            // The exception type and message disagree; only the record is skipped,
                            // since the catch below records the first error.
                            if (key.Length == 0)
                            {
                                throw new ArgumentNullException("Empty keys are not allowed.");
                            }
                            key = key.Replace(slashEscape, encodingPrefixString);

                            // Parse value
                            object value = null;
                            // A key with no value part, or with the null marker, gets a null
                            // value.
                            if (pair.Length > 1 && pair[1] != nullEscape)
                            {
                                // Unescaping turns nested "//;" back into "/" one level at a
                                // time, so nested bags decode on their own recursive pass.
                                value = pair[1].Replace(slashEscape, encodingPrefixString);
                                // Contained PropertyBags are serialized data, so guess if the value might be serialized data and try to reconstitute it if so
                                if (value is string && value.ToString().Contains(keyValueDelimiter[0]))
                                {
                                    try
                                    {
                                        // Parsing does not throw, so only text that a bag writes
                                        // back unchanged is taken as one; other text stays a string.
                                        PropertyBag nested = new PropertyBag(value.ToString());
                                        if (nested.Data == value.ToString())
                                        {
                                            value = nested;
                                        }
                                     }
                                    catch
                                    {
                                        // Not contained PropertyBag, leave it as is
                                    }
                                }
                            }
                            // Create Property
                            Property property = new Property(key, value);
                            this.Add(property);
                        }
                        catch (Exception ex)
                        {
                            // Only the first failure is kept; later records keep parsing, so a bag
                            // may be partly filled.
                            if (this.parsingException == null)
                            {
                                this.parsingException = ex;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Insert an element.
        /// </summary>
        protected override void InsertItem(int index, Property item)
        {
            lock (this.SyncRoot)
            {
                base.InsertItem(index, item);
            }
        }

        /// <summary>
        /// Clear elements.
        /// </summary>
        protected override void ClearItems()
        {
            lock (this.SyncRoot)
            {
                base.ClearItems();
            }
        }

        /// <summary>
        /// Set an element.
        /// </summary>
        /// <param name="index">Index of the element to set (0-based).</param>
        /// <param name="item">Value to be assigned to the element.</param>
        protected override void SetItem(int index, Property item)
        {
            lock (this.SyncRoot)
            {
                base.SetItem(index, item);
            }
        }
        #endregion

        /// <summary>
        /// Copies by value so ItemAt can consume the path.
        /// </summary>
        static StringCollection CloneStringCollection(StringCollection keyPath)
        {
            string[] clone = new string[keyPath.Count];
            keyPath.CopyTo(clone, 0);
            StringCollection result = new StringCollection();
            result.AddRange(clone);
            return result;
        }

        /// <summary>
        /// Check whether a key is OK.
        /// </summary>
        /// <param name="key">A key value.</param>
        private void ValidateKey(string key)
        {
            // Throws null/empty-key errors for Add; Deserialize catches them per record.
            if (key == null)
            {
                throw new ArgumentNullException("Members must have keys.");
            }
            else if (key.Length == 0)
            {
                throw new ArgumentException("Members cannot have empty keys.");
            }
        }

        static string FormatInternal(PropertyBag bag, int indentLevel, bool showTypes)
        {
            StringBuilder formatted = new StringBuilder();
            formatted.AppendLine("PropertyBag");
            // Each nesting level indents three spaces more.
            string indent = new string(' ', indentLevel * 3);
            lock (bag.SyncRoot)
            {
                foreach (Property item in bag)
                {
                    string value;
                    if (item.Value is PropertyBag)
                    {
                        value = FormatInternal(item.Value as PropertyBag, (indentLevel + 1), showTypes);
                        // Trims the trailing newline of the nested text so the outer AppendLine
                        // adds only one.
                        value = value.TrimEnd('\n', '\r');
                    }
                    else if (item.Value == null)
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        // NUL characters are shown as "~" so output is not truncated.
                        value = item.Value.ToString().Replace('\0', '~');
                    }

                    // Types come from Property.Type mapped through PropertyType names.
                    string type = showTypes ? string.Format("[{0}] ", System.Enum.GetName(typeof(PropertyType), item.Type)) : string.Empty;

                    formatted.AppendLine(string.Format("{0} {1}{2} = {3}", indent, type, item.Key, value));
                }
            }
            return formatted.ToString();
        }

        #region Public Properties

        /// <summary>
        /// Gets the contents of the PropertyBag as a string.  This output can be parsed and reconstituted as a new PropertyBag.
        /// </summary>
        public string Data
        {
            get
            {
                // Serialized fresh on every read, so it reflects current contents, including keys
                // added by reads.
                return this.Serialize();
            }
        }

        /// <summary>
        /// Gets the serialized data that, if available, was used to initialize the PropertyBag.
        /// </summary>
        public string RawData
        {
            get
            {
                return this.rawData;
            }
        }

        /// <summary>
        /// Gets a System.Exception that may have been generated when initializing the PropertyBag from serialized data.
        /// </summary>
        public Exception ParsingException
        {
            get
            {
                return this.parsingException;
            }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the PropertyBag.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                // A private lock object, so outside code cannot take this bag's lock except
                // through SyncRoot.
                return this.locker;
            }
        }
        #endregion

        #region Instance Fields

        /// <summary>
        /// Separates serialized records.
        /// </summary>
        public const char recordDelimiter = '|';
        /// <summary>
        /// Separates a key from its value in serialized data.
        /// </summary>
        public const char pairDelimiter = '=';
        /// <summary>
        /// Starts an escape sequence in serialized data.
        /// </summary>
        public const char encodingPrefix = '/';
        /// <summary>
        /// Ends an escape sequence in serialized data.
        /// </summary>
        public const char encodingSuffix = ';';
        /// <summary>
        /// Marks a null value in serialized data.
        /// </summary>
        public const char nullMarker = '?';
        /// <summary>
        /// Holds the last string given to Deserialize; it is null for bags built any other way.
        /// </summary>
        private string rawData;
        private Exception parsingException;
        private object locker = new object();
        #endregion
    }
}
