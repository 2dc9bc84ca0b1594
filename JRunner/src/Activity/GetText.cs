using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Get text from TextComponent: TextField, TextArea, TextPane, etc.
	/// </summary>
	[Description("Get text from TextComponent: TextField, TextArea, TextPane, etc.")]
	public class GetText: ActivityBase
	{
		/// <summary>
		/// Wraps the inherited Parameters bag; see the constructor.
		/// </summary>
		private GetTextParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public GetText()
		{
			// Binds the typed view to the inherited Parameters bag, so both refer to the same
			// values.
			customParameterBag = new GetTextParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class GetTextParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<string> componentXpath;
			private ActivityParameter<int> timeout;
			
			/// <summary>
			/// The keys must stay equal to the ParameterNames constants, because CheckParameters
			/// reports problems by those names.
			/// </summary>
			internal GetTextParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "GetText");
				// Zero marks an unset process id and fails validation.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// The window title defaults to empty and is never required, so an empty title
				// passes CheckParameters.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				// An empty class name is the unset state, and CheckParameters rejects it.
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// An empty xpath is the unset state, and CheckParameters rejects it.
				componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", string.Empty);
				// Defaults to 10000, and no range is enforced.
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
			/// The text of the target component.
			/// </summary>
			public const string Text = "text";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public GetTextParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Collects one message for each failed rule and returns false if any rule fails, including
		/// the base check. windowTitle and timeout are not checked.
		/// </summary>
		public override bool CheckParameters (StringCollection messages)
		{
			// Starts from the base result so that failures reported by ActivityBase are kept.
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
				// IsNullOrEmpty treats null and "" alike, but a whitespace-only class name still
				// passes.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			// Mandatory parameter -- componentXpath is not null.
			if (String.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
			{
				// A whitespace-only xpath still passes this check.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
				result = false;
			}

			return result;
		}
	}
}
