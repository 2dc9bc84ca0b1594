using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace JRunner.Activity
{
    /// <summary>
    /// Activity implementation of SelectMenu.
    /// </summary>
    [Description("Select a specific menu.")]
    public class SelectMenu : ActivityBase
    {
        /// <summary>
        /// Same layout as SelectTab, without an index parameter.
        /// </summary>
        private SelectMenuParameterBag customParameterBag;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectMenu" /> class.
        /// </summary>
        public SelectMenu() : base()
        {
            this.customParameterBag = new SelectMenuParameterBag(this.Parameters);
        }

        /// <summary>
        /// Gets the input parameters of this activity.
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public SelectMenuParameterBag ActivityParameters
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
                // Missing processId, windowClass and componentXpath are all reported together
                // rather than stopping at the first.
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

            return success;
        }

        /// <summary>
        /// The collection of input parameters this activity uses.
        /// </summary>
        [Description("The collection of input parameters this activity uses.")]
        public class SelectMenuParameterBag
        {
            private ActivityParameter<String> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<String> windowTitle;
            private ActivityParameter<String> windowClass;
            private ActivityParameter<String> componentXpath;
            private ActivityParameter<int> timeout;

            /// <summary>
            /// Creating this bag resets these names in the shared Parameters bag to their defaults.
            /// </summary>
            internal SelectMenuParameterBag(JRunner.Tool.PropertyBag parameterBag)
            {
                this.name = new ActivityParameter<String>(parameterBag, "name", "SelectMenu");
                // A process id of 0 is treated as missing by CheckParameters.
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
