/*
 * Wraps one named entry in a shared PropertyBag as a typed value. The constructor writes the
 * default into the bag at once. Set and SetInternal then replace that entry, and Value reads it
 * back converted to TParameter. Several parameters can share one bag, each keyed by its own name.
 */
using System;
using JRunner.Tool;

namespace JRunner.Activity
{
    public class ActivityParameter<TParameter>
    {
        private PropertyBag parameterBag;
        private string name;
        private object defaultValue;

        public ActivityParameter(PropertyBag bag, string name, object defaultValue)
        {
            this.parameterBag = bag;
            this.name = name;
            this.defaultValue = defaultValue;

            // Seeding the bag here means the name is present even if Set is never called, so
            // readers of the bag see the default.
            SetInternal(this.defaultValue);
        }

        public PropertyBag ParameterBag
        {
            get { return parameterBag; }
        }

        public string Name
        {
            get { return name; }
        }

        protected object DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }

        public void Reset()
        {
            ParameterBag.Reset(Name);
        }

        public void Set(TParameter value)
        {
            SetInternal(value);
        }

        public TParameter Value
        {
            get
            {
                object result = ParameterBag.GetValue(Name, DefaultValue);
                // The default is cast up front so it becomes the result whenever the bag yields
                // null; for an int parameter with default 0 and a null entry, Value returns 0.
                TParameter returnValue = (TParameter)DefaultValue;
                if (result != null)
                {
                    returnValue = TypeHelper.ConvertTo<TParameter>(result);
                }
                
                return returnValue;
            }
        }

        protected virtual void SetInternal(object value)
        {
            // Updating in place when the name exists keeps a single entry per name instead of
            // adding a second one.
            if (this.parameterBag.Contains(this.Name))
            {
                this.parameterBag[this.Name].Value = value;
            }
            else
            {
                this.parameterBag.Add(this.Name, value);
            }
        }
    }
}
