using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace JRunner.Activity
{
    /// <summary>
    /// Activity implementation of GetSelectedTab.
    /// </summary>
    [Description("Get the selected tab information.")]
    public class GetSelectedTab : ActivityBase
    {
        /// <summary>
        /// Same layout as SelectTab without an index input; the index and text of the tab are
        /// outputs.
        /// </summary>
        private GetSelectedTabParameterBag customParameterBag;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetSelectedTab" /> class.
        /// </summary>
        public GetSelectedTab() : base()
        {
            this.customParameterBag = new GetSelectedTabParameterBag(this.Parameters);
        }

        /// <summary>
        /// Gets the input parameters of this activity.
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public GetSelectedTabParameterBag ActivityParameters
        {
            get { return this.customParameterBag; }
        }

        /// <summary>
        /// Verifies the validity of a set of parameters.
        /// </summary>
        /// <param name="messages">The collection of messages to fill if any errors are found.</param>
        /// <returns>Whether the activity parameters are valid.</returns>
        public override bool CheckParameters(StringCollection messages)
        {
            // Whether the activity parameters are valid.
            bool success = base.CheckParameters(messages);

            // processId
            if (ActivityParameters.ProcessID.Value == 0)
            {
                // All three required parameters are checked, even after one has failed.
                messages.Add(string.Format("Missing or invalid parameter: {0}", "processId"));
                success = false;
            }

            // windowClass
            if (string.IsNullOrEmpty(ActivityParameters.WindowClass.Value))
            {
                messages.Add(string.Format("Missing or invalid parameter: {0}", "windowClass"));
                success = false;
            }

            // componentXpath
            if (string.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
            {
                messages.Add(string.Format("Missing or invalid parameter: {0}", "componentXpath"));
                success = false;
            }

            // False when the base check or any local check failed.
            return success;
        }

        /// <summary>
        /// The collection of input parameters this activity uses.
        /// </summary>
        [Description("The collection of input parameters this activity uses.")]
        public class GetSelectedTabParameterBag
        {
            private ActivityParameter<String> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<String> windowTitle;
            private ActivityParameter<String> windowClass;
            private ActivityParameter<String> componentXpath;
            private ActivityParameter<int> timeout;

            /// <summary>
            /// Building this bag writes these defaults into the shared Parameters bag.
            /// </summary>
            internal GetSelectedTabParameterBag(JRunner.Tool.PropertyBag parameterBag)
            {
                this.name = new ActivityParameter<String>(parameterBag, "name", "GetSelectedTab");
                // A process id of 0 means "not set" and is rejected by CheckParameters.
                this.processId = new ActivityParameter<int>(parameterBag, "processId", 0);
                this.windowTitle = new ActivityParameter<String>(parameterBag, "windowTitle", string.Empty);
                this.windowClass = new ActivityParameter<String>(parameterBag, "windowClass", string.Empty);
                this.componentXpath = new ActivityParameter<String>(parameterBag, "componentXpath", string.Empty);
                this.timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
            }

            /// <summary>
            /// Target application process id.
            /// </summary>
            [Description("Target application process id.")]
            public ActivityParameter<int> ProcessID
            {
                get { return this.processId; }
            }

            /// <summary>
            /// Target application window title.
            /// </summary>
            [Description("Target application window title.")]
            public ActivityParameter<string> WindowTitle
            {
                get { return this.windowTitle; }
            }

            /// <summary>
            /// Target application window class name.
            /// </summary>
            [Description("Target application window class name.")]
            public ActivityParameter<string> WindowClass
            {
                get { return this.windowClass; }
            }

            /// <summary>
            /// Target application component xpath.
            /// </summary>
            [Description("Target application component xpath.")]
            public ActivityParameter<string> ComponentXpath
            {
                get { return this.componentXpath; }
            }

            /// <summary>
            /// Timeout of retrieving activity return value.
            /// </summary>
            [Description("Timeout of retrieving activity return value.")]
            public ActivityParameter<int> Timeout
            {
                get { return this.timeout; }
            }
        }

        /// <summary>
        /// Define output keys of this activity.
        /// </summary>
        public static class OutputKeys
        {
            /// <summary>
            /// Flag of whether the input target is got successfully.
            /// </summary>
            public const String Success = "success";

            /// <summary>
            /// Selected tab index.
            /// </summary>
            public const String Index = "index";

            /// <summary>
            /// Selected tab text.
            /// </summary>
            public const String ItemText = "itemText";
        }

        /// <summary>
        /// Define parameter names of this activity.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// Target application process id.
            /// </summary>
            public const String ProcessID = "processId";

            /// <summary>
            /// Target application window title.
            /// </summary>
            public const String WindowTitle = "windowTitle";

            /// <summary>
            /// Target application window class name.
            /// </summary>
            public const String WindowClass = "windowClass";

            /// <summary>
            /// Target application component xpath.
            /// </summary>
            public const String ComponentXpath = "componentXpath";

            /// <summary>
            /// Timeout of retrieving activity return value.
            /// </summary>
            public const String Timeout = "timeout";
        }
    }
}
