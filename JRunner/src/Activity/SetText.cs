using System;
using System.Collections.Specialized;
using System.ComponentModel;

namespace JRunner.Activity
{
    /// <summary>
    /// Activity implementation of SetText.
    /// </summary>
    [Description("Set text to TextComponent: TextField, TextArea, TextPane, etc.")]
    public class SetText : ActivityBase
    {
        /// <summary>
        /// Same layout as SelectTab, plus the text to write into the target text component.
        /// </summary>
        private SetTextParameterBag customParameterBag;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetText" /> class.
        /// </summary>
        public SetText() : base()
        {
            this.customParameterBag = new SetTextParameterBag(this.Parameters);
        }

        /// <summary>
        /// Gets the input parameters of this activity.
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public SetTextParameterBag ActivityParameters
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
                // Each missing required parameter adds its own message, and the remaining checks
                // still run.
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

            // The text parameter is not checked, so an empty string passes and is a valid value to
            // set.
            return success;
        }

        /// <summary>
        /// The collection of input parameters this activity uses.
        /// </summary>
        [Description("The collection of input parameters this activity uses.")]
        public class SetTextParameterBag
        {
            private ActivityParameter<String> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<String> windowTitle;
            private ActivityParameter<String> windowClass;
            private ActivityParameter<String> componentXpath;
            private ActivityParameter<int> timeout;
            private ActivityParameter<String> text;

            /// <summary>
            /// Building this bag writes the defaults into Parameters, replacing earlier values
            /// under these names.
            /// </summary>
            internal SetTextParameterBag(JRunner.Tool.PropertyBag parameterBag)
            {
                this.name = new ActivityParameter<String>(parameterBag, "name", "SetText");
                this.processId = new ActivityParameter<int>(parameterBag, "processId", 0);
                this.windowTitle = new ActivityParameter<String>(parameterBag, "windowTitle", string.Empty);
                this.windowClass = new ActivityParameter<String>(parameterBag, "windowClass", string.Empty);
                this.componentXpath = new ActivityParameter<String>(parameterBag, "componentXpath", string.Empty);
                this.timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
                // Text defaults to empty, which is the value written if the caller never sets it.
                this.text = new ActivityParameter<String>(parameterBag, "text", string.Empty);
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
            /// Text to set.
            /// </summary>
            [Description("Text to set.")]
            public ActivityParameter<string> Text
            {
                get { return this.text; }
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
            /// Text to set.
            /// </summary>
            public const String Text = "text";
        }
    }
}
