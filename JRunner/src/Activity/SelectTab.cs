using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace JRunner.Activity
{
    /// <summary>
    /// Activity implementation of SelectTab.
    /// </summary>
    [Description("Select a specific tab.")]
    public class SelectTab : ActivityBase
    {
        /// <summary>
        /// Every parameter of this activity lives in the base Parameters bag; this wrapper only
        /// gives typed access to named entries in it.
        /// </summary>
        private SelectTabParameterBag customParameterBag;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTab" /> class.
        /// </summary>
        public SelectTab() : base()
        {
            // The bag is built here so that every default is written into Parameters before any
            // caller can read or set a value.
            this.customParameterBag = new SelectTabParameterBag(this.Parameters);
        }

        /// <summary>
        /// Gets the input parameters of this activity.
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public SelectTabParameterBag ActivityParameters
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
                // All checks run even after one fails, so a caller sees every missing parameter in
                // a single pass instead of one per attempt.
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

            // False when the base check or any of the three local checks failed; windowTitle,
            // timeout and index are not checked here.
            return success;
        }

        /// <summary>
        /// The collection of input parameters this activity uses.
        /// </summary>
        [Description("The collection of input parameters this activity uses.")]
        public class SelectTabParameterBag
        {
            private ActivityParameter<String> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<String> windowTitle;
            private ActivityParameter<String> windowClass;
            private ActivityParameter<String> componentXpath;
            private ActivityParameter<int> timeout;
            private ActivityParameter<int> index;

            /// <summary>
            /// Each ActivityParameter writes its default into the shared bag as it is built, so
            /// constructing this bag overwrites any value already stored under these names.
            /// </summary>
            internal SelectTabParameterBag(JRunner.Tool.PropertyBag parameterBag)
            {
                // The name entry is never exposed by a property; it only records the activity name
                // in the bag.
                this.name = new ActivityParameter<String>(parameterBag, "name", "SelectTab");
                // Zero is the "not set" marker that CheckParameters rejects, so any real process
                // id must be non-zero.
                this.processId = new ActivityParameter<int>(parameterBag, "processId", 0);
                // The window title is optional; an empty string passes validation.
                this.windowTitle = new ActivityParameter<String>(parameterBag, "windowTitle", string.Empty);
                this.windowClass = new ActivityParameter<String>(parameterBag, "windowClass", string.Empty);
                this.componentXpath = new ActivityParameter<String>(parameterBag, "componentXpath", string.Empty);
                // Timeout default of 10000; the unit is not stated by this code.
                this.timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
                // An index of -1 means no tab was chosen, and CheckParameters does not reject it.
                this.index = new ActivityParameter<int>(parameterBag, "index", CommonParameterValues.DefaultIndex);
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

            /// <summary>
            /// Index of the tab to select, zero-based.
            /// </summary>
            [Description("Index of the tab to select, zero-based.")]
            public ActivityParameter<int> Index
            {
                get { return this.index; }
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

            /// <summary>
            /// Index of the tab to select, zero-based.
            /// </summary>
            public const String Index = "index";
        }
    }
}
