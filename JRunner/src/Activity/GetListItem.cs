using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Get the item data from a list-box.
	/// </summary>
	[Description("Get the item data from a list-box.")]
	public class GetListItem: ActivityBase
	{
		/// <summary>
		/// A typed view over the inherited Parameters bag.
		/// </summary>
		private GetListItemParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public GetListItem()
		{
			// Built in the constructor so that ActivityParameters is never null after
			// construction.
			customParameterBag = new GetListItemParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class GetListItemParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<string> componentXpath;
			private ActivityParameter<int> timeout;
			private ActivityParameter<int> index;
			
			/// <summary>
			/// Keys must match ParameterNames. Index is the only input here beyond the shared set,
			/// and it defaults to -1.
			/// </summary>
			internal GetListItemParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "GetListItem");
				// A processId of 0 means unset and fails validation.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// The window title is optional and may stay empty.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// An empty xpath means unset and fails validation.
				componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", string.Empty);
				// Defaults to 10000, and 0 or a negative value is accepted as it is.
				timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
				// Index starts at -1 when not supplied. CheckParameters does not validate it, so
				// -1 or any out-of-range value gets through validation.
				index = new ActivityParameter<int>(parameterBag, "index", CommonParameterValues.DefaultIndex);
			}
    			
			/// <summary>
			/// Target application process id.
			/// </summary>
			[Description("Target application process id.")]
			public ActivityParameter<int> ProcessID 
			{
				get {
					return processId;
				}
			}
    			
			/// <summary>
			/// Target application window title.
			/// </summary>
			[Description("Target application window title.")]
			public ActivityParameter<string> WindowTitle 
			{
				get {
					return windowTitle;
				}
			}
    			
			/// <summary>
			/// Target application window class name.
			/// </summary>
			[Description("Target application window class name.")]
			public ActivityParameter<string> WindowClass 
			{
				get {
					return windowClass;
				}
			}
    			
			/// <summary>
			/// Target application component xpath.
			/// </summary>
			[Description("Target application component xpath.")]
			public ActivityParameter<string> ComponentXpath 
			{
				get {
					return componentXpath;
				}
			}
    			
			/// <summary>
			/// Timeout of retrieving activity return value.
			/// </summary>
			[Description("Timeout of retrieving activity return value.")]
			public ActivityParameter<int> Timeout 
			{
				get {
					return timeout;
				}
			}
    			
			/// <summary>
			/// Target application ListBox index parameter.
			/// </summary>
			[Description("Target application ListBox index parameter.")]
			public ActivityParameter<int> Index 
			{
				get {
					return index;
				}
			}
		}
		
		 /// <summary>
        /// Parameter name constants.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// Target application process id.
            /// </summary>
            public const string ProcessID = "processId";

            /// <summary>
            /// Target application window title.
            /// </summary>
            public const string WindowTitle = "windowTitle";

            /// <summary>
            /// Target application window class name.
            /// </summary>
            public const string WindowClass = "windowClass";

            /// <summary>
            /// Target application component xpath.
            /// </summary>
            public const string ComponentXpath = "componentXpath";

            /// <summary>
            /// Timeout of retrieving activity return value.
            /// </summary>
            public const string Timeout = "timeout";

            /// <summary>
            /// Target application ListBox index parameter.
            /// </summary>
            public const string Index = "index";
        }

        /// <summary>
        /// Output key constants.
        /// </summary>
        public static class OutputKeys
		{
			/// <summary>
			/// Activity success flag.
			/// </summary>
			public const string Success = "success";

			/// <summary>
			/// ListItem index.
			/// </summary>
			public const string Index = "index";

			/// <summary>
			/// ListItem text.
			/// </summary>
			public const string ItemText = "itemText";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity
		/// </summary>
		[Description("Gets the input parameters of this activity")]
		public GetListItemParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Reports every missing input in a single pass and returns false if any check fails.
		/// Index, windowTitle and timeout are not checked here.
		/// </summary>
		public override bool CheckParameters (StringCollection messages)
		{
			// The base check runs first, and its failure is kept.
			bool result = base.CheckParameters(messages);

			// Mandatory parameter -- processId is not 0.
			if (ActivityParameters.ProcessID.Value == 0 )
			{
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ProcessID));
				result = false;
			}

			// Mandatory parameter -- windowClass is not null.
			if (String.IsNullOrEmpty(ActivityParameters.WindowClass.Value))
			{
				// IsNullOrEmpty rejects null and "", but not whitespace.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			// Mandatory parameter -- componentXpath is not null.
			if (String.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
			{
				// The xpath is required, so an empty default stops the activity from passing
				// validation.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
				result = false;
			}

			return result;
		}
	}
}
