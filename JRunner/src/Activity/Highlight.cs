using System;
using JRunner.Tool;
using System.Collections.Specialized;
using System.ComponentModel;

namespace JRunner.Activity
{
    /// <summary>
    /// Activity Highlight
    /// </summary>
    [Description("Highlight a specific component.")]
    public class Highlight : ActivityBase
    {
        #region structruting

        /// <summary>
        /// Construct the Highlight instance.
        /// </summary>
        public Highlight()
        {
            // Binds the wrapper to the inherited bag so values set on it are sent by Execute.
            this.customParameterBag = new HighlightParameterBag(this.Parameters);
        }
        #endregion

        #region output keys
        /// <summary>
        /// Contains the custom keys for the output bag members.
        /// </summary>
        public static class OutputKeys
        {
            /// <summary>
            /// Verify result
            /// Type: bool
            /// </summary>
            public const string Success = "success";
        }
        #endregion


        #region parameters
        /// <summary>
        /// The collection of input parameters this activity uses.
        /// </summary>
        [Description("The collection of input parameters this activity uses.")]
        public class HighlightParameterBag
        {
            internal HighlightParameterBag(PropertyBag parameterBag)
            {
                // The default name matches the activity so the native side knows which action to
                // run.
                this.name = new ActivityParameter<string>(parameterBag, CommonParameterNames.Name, "Highlight");
                this.processId = new ActivityParameter<int>(parameterBag, ParameterNames.ProcessID, 0);
                this.windowTitle = new ActivityParameter<string>(parameterBag, ParameterNames.WindowTitle, string.Empty);
                this.windowClass = new ActivityParameter<string>(parameterBag, ParameterNames.WindowClass, string.Empty);
                this.componentXpath = new ActivityParameter<string>(parameterBag, ParameterNames.ComponentXpath, string.Empty);
                // The timeout defaults to 10000.
                this.timeout = new ActivityParameter<int>(parameterBag, ParameterNames.Timeout, CommonParameterValues.MaxWaitTime);
            }

            /// <summary>
            /// Get the 'processId' parameter.
            /// </summary>
            [Description("Target application process id.")]
            public ActivityParameter<int> ProcessID
            {
                get { return this.processId; }
            }

            /// <summary>
            /// Get the 'windowTitle' parameter.
            /// </summary>
            [Description("Target application window title.")]
            public ActivityParameter<string> WindowTitle
            {
                get { return this.windowTitle; }
            }

            /// <summary>
            /// Get the 'windowClass' parameter.
            /// </summary>
            [Description("Target application window class name.")]
            public ActivityParameter<string> WindowClass
            {
                get { return this.windowClass; }
            }

            /// <summary>
            /// Get the 'componentXpath' parameter.
            /// </summary>
            [Description("Target application component xpath.")]
            public ActivityParameter<string> ComponentXpath
            {
                get { return this.componentXpath; }
            }

            /// <summary>
            /// Get the 'timeout' parameter.
            /// </summary>
            [Description("Timeout of retrieving activity return value.")]
            public ActivityParameter<int> Timeout
            {
                get { return this.timeout; }
            }

            #region Instance Fields
            /// <summary>
            /// This field is only stored; constructing it puts the name default into the bag.
            /// </summary>
            private ActivityParameter<string> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<string> windowTitle;
            private ActivityParameter<string> windowClass;
            private ActivityParameter<string> componentXpath;
            private ActivityParameter<int> timeout;
            #endregion
        }

        /// <summary>
        /// Contains the custom keys for the input bag members.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// target application process id
            /// Type: int
            /// </summary>
            public const string ProcessID = "processId";

            /// <summary>
            /// target application fuzzy window title
            /// Type: string
            /// </summary>
            public const string WindowTitle = "windowTitle";

            /// <summary>
            /// Target component window class
            /// Type: string
            /// </summary>
            public const string WindowClass = "windowClass";

            /// <summary>
            /// The xpath of target component
            /// Type: string
            /// </summary>
            public const string ComponentXpath = "componentXpath";

            /// <summary>
            /// Timeout of retrieving activity return value.
            /// Type: int
            /// Default: 10000
            /// </summary>
            public const string Timeout = "timeout";
        }

        /// <summary>
        /// Input parameters
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public HighlightParameterBag ActivityParameters
        {
            get { return this.customParameterBag; }
        }

        private HighlightParameterBag customParameterBag;
        #endregion

        #region activity checking
        /// <summary>
        /// Check the input parameters.
        /// </summary>
        /// <param name="messages">Message collection.</param>
        /// <returns>True-check pass, false-check failed.</returns>
        public override bool CheckParameters(StringCollection messages)
        {
            // Starts from the base result and is only cleared by failures, so every message is
            // collected.
            bool result = base.CheckParameters(messages);

            //check 'processId'
            if (this.ActivityParameters.ProcessID.Value == 0)
            {
                messages.Add(string.Format("Missing or invalid parameter: {0}", ParameterNames.ProcessID));
                result = false;
            }

            //check 'windowClass'
            if (string.IsNullOrEmpty(this.ActivityParameters.WindowClass.Value))
            {
                messages.Add(string.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
                result = false;
            }

            //check 'componentXPath'
            if (string.IsNullOrEmpty(this.ActivityParameters.ComponentXpath.Value))
            {
                messages.Add(string.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
                result = false;
            }

            // The window title and timeout are not validated.
            return result;
        }
        #endregion
    }
}
