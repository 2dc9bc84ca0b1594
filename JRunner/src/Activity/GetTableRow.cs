using System;
using JRunner.Tool;
using System.Collections.Specialized;
using System.ComponentModel;

namespace JRunner.Activity
{
    /// <summary>
    /// Activity GetTableRow
    /// </summary>
    [Description("Get the row data from Table.")]
    public class GetTableRow : ActivityBase
    {
        #region structruting

        /// <summary>
        /// Construct the GetTableRow instance.
        /// </summary>
        public GetTableRow()
        {
            // The typed bag writes through to the base parameter bag, so the setup done through it
            // is what Execute serializes.
            this.customParameterBag = new GetTableRowParameterBag(this.Parameters);
        }
        #endregion

        #region output keys
        /// <summary>
        /// Contains the custom keys for the output bag members.
        /// </summary>
        public static class OutputKeys
        {
            /// <summary>
            /// Get table row result
            /// Type: bool
            /// </summary>
            public const string Success = "success";

            /// <summary>
            /// Index of the item selected.
            /// Type: int
            /// </summary>
            public const string Index = "index";

            /// <summary>
            /// Text of the item selected
            /// Type: string
            /// </summary>
            public const string ItemText = "itemText";
        }
        #endregion


        #region parameters
        /// <summary>
        /// The collection of input parameters this activity uses.
        /// </summary>
        [Description("The collection of input parameters this activity uses.")]
        public class GetTableRowParameterBag
        {
            internal GetTableRowParameterBag(PropertyBag parameterBag)
            {
                // The default name identifies this activity to the native entry point.
                this.name = new ActivityParameter<string>(parameterBag, CommonParameterNames.Name, "GetTableRow");
                this.processId = new ActivityParameter<int>(parameterBag, ParameterNames.ProcessID, 0);
                this.windowTitle = new ActivityParameter<string>(parameterBag, ParameterNames.WindowTitle, string.Empty);
                this.windowClass = new ActivityParameter<string>(parameterBag, ParameterNames.WindowClass, string.Empty);
                this.componentXpath = new ActivityParameter<string>(parameterBag, ParameterNames.ComponentXpath, string.Empty);
                // The timeout defaults to 10000 and has no range check.
                this.timeout = new ActivityParameter<int>(parameterBag, ParameterNames.Timeout, CommonParameterValues.MaxWaitTime);
                // The row index defaults to -1 and is not validated, so a row index must be set by
                // the caller.
                this.index = new ActivityParameter<int>(parameterBag, ParameterNames.Index, CommonParameterValues.DefaultIndex);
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

            /// <summary>
            /// Get the 'index' parameter.
            /// </summary>
            [Description("Target application table index parameter.")]
            public ActivityParameter<int> Index
            {
                get { return this.index; }
            }

            #region Instance Fields
            /// <summary>
            /// There is no accessor for name; it exists so the bag gets its default entry.
            /// </summary>
            private ActivityParameter<string> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<string> windowTitle;
            private ActivityParameter<string> windowClass;
            private ActivityParameter<string> componentXpath;
            private ActivityParameter<int> timeout;
            private ActivityParameter<int> index;
            #endregion
        }

        /// <summary>
        /// Contains the custom keys for the input bag members.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// Target application process id
            /// Type: int
            /// </summary>
            public const string ProcessID = "processId";

            /// <summary>
            /// Target application fuzzy window title
            /// Type: string
            /// </summary>
            public const string WindowTitle = "windowTitle";

            /// <summary>
            /// Target component window class
            /// Type: string
            /// </summary>
            public const string WindowClass = "windowClass";

            /// <summary>
            /// The xpath of target table
            /// Type: string   
            /// </summary>
            public const string ComponentXpath = "componentXpath";

            /// <summary>
            /// Timeout of retrieving activity return value.
            /// Type: int
            /// Default: 10000
            /// </summary>
            public const string Timeout = "timeout";

            /// <summary>
            /// The index of target table row
            /// Type: integer
            /// </summary>
            public const string Index = "index";
        }

        /// <summary>
        /// Input parameters
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public GetTableRowParameterBag ActivityParameters
        {
            get { return this.customParameterBag; }
        }

        private GetTableRowParameterBag customParameterBag;
        #endregion

        #region activity checking
        /// <summary>
        /// Check the input parameters.
        /// </summary>
        /// <param name="messages">Message collection.</param>
        /// <returns>True-check pass, false-check failed.</returns>
        public override bool CheckParameters(StringCollection messages)
        {
            // Validation collects every failure rather than stopping at the first one.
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

            // The row index is not checked, so the default of -1 passes validation.
            return result;
        }
        #endregion
    }
}
