using System.Collections.Specialized;
using JRunner.Tool;
using System.Runtime.InteropServices;


namespace JRunner.Activity
{
    /// <summary>
    /// Abstract acticity base class.
    /// </summary>
    public abstract class ActivityBase : IActivity
    {
        /// <summary>
        /// Execute the activity.
        /// </summary>
        /// <returns>The parsed result of the activity execution.</returns>
        public PropertyBag Execute()
        {
            // With no parameter bag the native call is skipped and the empty string parses into an
            // empty result bag.
            string sResult = string.Empty;
            if (this.Parameters != null)
            {
                // Data is the serialized form of every parameter, including the "name" entry that
                // the native side receives with the rest.
                sResult = ExecuteActivity(this.Parameters.Data);
            }
            return new PropertyBag(sResult);
        }

        /// <summary>
        /// Execute API in native module.
        /// </summary>
        /// <param name="sActivityDefinition">Activity configurations.</param>
        /// <returns>Activity execution result.</returns>
        [DllImport("JavaHook.dll", CharSet = CharSet.Unicode, EntryPoint = "ExecuteActivity")]
        private static extern string ExecuteActivity(string sActivityDefinition);

        /// <summary>
        /// The activity parameter check function.
        /// </summary>
        /// <remarks>
        /// The derived class should implement this function to check the validation of the activity parameters.
        /// The default implementation accepts all parameters.
        /// </remarks>
        /// <param name="messages">The message collection to check for results.</param>
        /// <returns>Returns true to contribute to the execution of the activity otherwise false.</returns>
        virtual public bool CheckParameters(StringCollection messages)
        {
            // Overrides call this first and only ever clear the result, so a false from here would
            // fail every derived check.
            return true;
        }

        /// <summary>
        /// Each parameter bag built in a derived constructor wraps this same instance, so values
        /// set through it reach Data when Execute runs.
        /// </summary>
        protected PropertyBag Parameters
        {
            get
            {
                return parameterBag;
            }
        }

        protected static class CommonParameterNames
        {
            /// <summary>
            /// Activity name
            /// </summary>
            public const string Name = "name";

            /// <summary>
            /// Timeout value
            /// </summary>
            public const string TimeOut = "timeout";
        }

        protected static class CommonParameterValues
        {
            /// <summary>
            /// Max wait time
            /// </summary>
            public const int MaxWaitTime = 10000;

            /// <summary>
            /// The default index of tab item, list item and tree item
            /// </summary>
            public const int DefaultIndex = -1;
        }

        /// <summary>
        /// Created at field initialization, which runs before the derived constructor reads
        /// Parameters, so that read never sees null.
        /// </summary>
        private PropertyBag parameterBag = new PropertyBag();

    }
}
