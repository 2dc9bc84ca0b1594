using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Get the item data from a combo-box.
	/// </summary>
	[Description("Get the item data from a combo-box.")]
	public class GetComboItem: ActivityBase
	{
		/// <summary>
		/// A typed view over the inherited Parameters bag.
		/// </summary>
		private GetComboItemParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public GetComboItem()
		{
			// The bag is created once, so later changes to Parameters are seen through the same
			// ActivityParameter objects.
			customParameterBag = new GetComboItemParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class GetComboItemParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<string> componentXpath;
			private ActivityParameter<int> timeout;
			private ActivityParameter<int> index;
			
			/// <summary>
			/// Keys must equal the ParameterNames constants. Index defaults to -1, and that value
			/// is not rejected.
			/// </summary>
			internal GetComboItemParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "GetComboItem");
				// 0 is the unset value for processId, and CheckParameters fails on it.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// The title is optional, and an empty title passes.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// An empty xpath fails CheckParameters.
				componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", string.Empty);
				// Defaults to 10000, and no bounds are checked.
				timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
				// -1 when unset. No check follows, so the value passes validation whatever it is.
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
			/// Target application ComboBox index parameter.
			/// </summary>
			[Description("Target application ComboBox index parameter.")]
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
            /// Target application ComboBox index parameter.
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
			/// ComboItem index.
			/// </summary>
			public const string Index = "index";

			/// <summary>
			/// ComboItem text.
			/// </summary>
			public const string ItemText = "itemText";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public GetComboItemParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Accumulates a message for each invalid required input and returns false if the base
		/// check or any local rule fails. Index is not checked.
		/// </summary>
		public override bool CheckParameters (StringCollection messages)
		{
			// The base check runs first, and its failure cannot be overridden below.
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
				// A whitespace-only class name is not caught by IsNullOrEmpty.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			// Mandatory parameter -- componentXpath is not null.
			if (String.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
			{
				// A whitespace-only xpath is not caught by IsNullOrEmpty.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
				result = false;
			}

			return result;
		}
	}
}
