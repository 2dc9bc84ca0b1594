using System;
using JRunner.Tool;
using System.Collections.Specialized;
using System.ComponentModel;


namespace JRunner.Activity
{
    /// <summary>
    /// Activity SelectComboItem
    /// </summary>
    [Description("Make a selection within a combo-box.")]
    public class SelectComboItem : ActivityBase
    {
        #region structruting

        /// <summary>
        /// Construct the SelectComboItem instance.
        /// </summary>
        public SelectComboItem()
        {
            // The wrapper is bound to the base bag here; swapping that bag later would detach it
            // from what Execute sends.
            this.customParameterBag = new SelectComboItemParameterBag(this.Parameters);
        }
        #endregion

        #region output keys
        /// <summary>
        /// Contains the custom keys for the output bag members.
        /// </summary>
        public static class OutputKeys
        {
            /// <summary>
            /// Select combo item result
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
        public class SelectComboItemParameterBag
        {
            internal SelectComboItemParameterBag(PropertyBag parameterBag)
            {
                // The activity name defaults to the class name and is carried as a parameter so
                // one native entry point can tell activities apart.
                this.name = new ActivityParameter<string>(parameterBag, CommonParameterNames.Name, "SelectComboItem");
                // A process id of 0 is the default and is also what CheckParameters rejects, so
                // leaving it unset fails validation.
                this.processId = new ActivityParameter<int>(parameterBag, ParameterNames.ProcessID, 0);
                // Window title defaults to empty and is never validated, so it is optional here.
                this.windowTitle = new ActivityParameter<string>(parameterBag, ParameterNames.WindowTitle, string.Empty);
                this.windowClass = new ActivityParameter<string>(parameterBag, ParameterNames.WindowClass, string.Empty);
                this.componentXpath = new ActivityParameter<string>(parameterBag, ParameterNames.ComponentXpath, string.Empty);
                // The timeout defaults to 10000 and is never range-checked; zero or negative
                // values pass through unchanged.
                this.timeout = new ActivityParameter<int>(parameterBag, ParameterNames.Timeout, CommonParameterValues.MaxWaitTime);
                // An index of -1 is the default and means no index was given; the ItemText key
                // notes that the index takes priority over the text.
                this.index = new ActivityParameter<int>(parameterBag, ParameterNames.Index, CommonParameterValues.DefaultIndex);
                // An empty text is allowed; with the index also left at -1, neither selector is
                // set and nothing here rejects that.
                this.itemText = new ActivityParameter<string>(parameterBag, ParameterNames.ItemText, string.Empty);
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
            [Description("Index of the combo item.")]
            public ActivityParameter<int> Index
            {
                get { return this.index; }
            }

            /// <summary>
            /// Get the 'itemText' parameter.
            /// </summary>
            [Description("Text of the combo item.")]
            public ActivityParameter<string> ItemText
            {
                get { return this.itemText; }
            }

            #region Instance Fields
            /// <summary>
            /// Kept as a field so its default is set in the bag at construction, even though no
            /// property exposes it.
            /// </summary>
            private ActivityParameter<string> name;
            private ActivityParameter<int> processId;
            private ActivityParameter<string> windowTitle;
            private ActivityParameter<string> windowClass;
            private ActivityParameter<string> componentXpath;
            private ActivityParameter<int> timeout;
            private ActivityParameter<int> index;
            private ActivityParameter<string> itemText;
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
            /// Select combo item fuzzy window title
            /// Type: string
            /// </summary>
            public const string WindowTitle = "windowTitle";

            /// <summary>
            /// Target component window class
            /// Type: string
            /// </summary>
            public const string WindowClass = "windowClass";

            /// <summary>
            /// The xpath of select combo item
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
            /// The index of target combo item
            /// Type: integer
            /// </summary>
            public const string Index = "index";

            /// <summary>
            /// The item's string of target combo item
            /// Type: string
            /// </summary>
            /// <remarks>
            /// Index has higher priority.
            /// </remarks>
            public const string ItemText = "itemText";
        }

        /// <summary>
        /// Input parameters
        /// </summary>
        [Description("Gets the input parameters of this activity.")]
        public SelectComboItemParameterBag ActivityParameters
        {
            get { return this.customParameterBag; }
        }

        private SelectComboItemParameterBag customParameterBag;
        #endregion

        #region activity checking
        /// <summary>
        /// Check the input parameters.
        /// </summary>
        /// <param name="messages">Message collection.</param>
        /// <returns>True-check pass, false-check failed.</returns>
        public override bool CheckParameters(StringCollection messages)
        {
            // The result starts from the base check and only turns false below, so every failing
            // parameter adds its own message in one pass.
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

            // Neither the index nor the item text is checked, so a call with neither one set still
            // passes.
            return result;
        }
        #endregion
    }
}
