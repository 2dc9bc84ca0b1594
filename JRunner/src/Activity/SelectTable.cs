using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Make a selection within a list-box.
	/// </summary>
	[Description("Make a selection within a list-box.")]
	public class SelectTable: ActivityBase
	{
		/// <summary>
		/// A typed view over the inherited Parameters bag.
		/// </summary>
		private SelectTableParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public SelectTable()
		{
			// Created in the constructor, so ActivityParameters is set before first use.
			customParameterBag = new SelectTableParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class SelectTableParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<string> componentXpath;
			private ActivityParameter<int> timeout;
			private ActivityParameter<int> index;
			
			/// <summary>
			/// Keys must equal ParameterNames. Index is the row to act on and defaults to -1.
			/// </summary>
			internal SelectTableParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "SelectTable");
				// A processId of 0 is rejected by CheckParameters.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// The title may stay empty and still pass.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// An empty xpath is rejected by CheckParameters.
				componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", string.Empty);
				// Defaults to 10000, and any int is accepted.
				timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
				// The row index is -1 when not supplied. CheckParameters does not check it, so an
				// unset or negative index still passes validation.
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
			/// Index of the table row.
			/// </summary>
			[Description("Index of the table row.")]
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
            /// Index of the table row.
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
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public SelectTableParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Adds one message for each missing required input and returns false on any failure,
		/// including the base check. The row index is not validated here.
		/// </summary>
		public override bool CheckParameters (StringCollection messages)
		{
			// Starts from the base result so that its failure is kept.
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
				// Whitespace is not rejected by IsNullOrEmpty.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			// Mandatory parameter -- componentXpath is not null.
			if (String.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
			{
				// The xpath is required, because the row is selected within that component.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
				result = false;
			}

			return result;
		}
	}
}
