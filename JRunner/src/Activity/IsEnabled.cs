using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Judge a component is enabled or disabled.
	/// </summary>
	[Description("Judge a component is enabled or disabled.")]
	public class IsEnabled: ActivityBase
	{
		/// <summary>
		/// A typed view over the inherited Parameters bag.
		/// </summary>
		private IsEnabledParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public IsEnabled()
		{
			// Wires the typed accessors to the inherited bag during construction.
			customParameterBag = new IsEnabledParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class IsEnabledParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<string> componentXpath;
			private ActivityParameter<int> timeout;
			
			/// <summary>
			/// Keys must match ParameterNames, because validation messages report them by those
			/// names.
			/// </summary>
			internal IsEnabledParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "IsEnabled");
				// Zero means unset and fails validation.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// Optional. An empty title passes validation.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// Empty means unset and fails validation.
				componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", string.Empty);
				// Defaults to 10000, and no range check is applied.
				timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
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
			/// Enabled or not.
			/// </summary>
			public const string IsEnabled = "isEnabled";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public IsEnabledParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Returns false if the base check fails or if processId, windowClass or componentXpath is
		/// missing. Each failure adds its own message, so callers see them all at once.
		/// </summary>
		public override bool CheckParameters (StringCollection messages)
		{
			// Keeps any failure reported by ActivityBase.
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
				// IsNullOrEmpty treats null and "" the same, and whitespace passes.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			// Mandatory parameter -- componentXPath is not null.
			if (String.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
			{
				// Whitespace-only values pass this check.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
				result = false;
			}

			return result;
		}
	}
}
