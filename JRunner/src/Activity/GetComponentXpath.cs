using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Get a specific component xpath.
	/// </summary>
	[Description("Get a specific component xpath.")]
	public class GetComponentXpath: ActivityBase
	{
		/// <summary>
		/// A typed view over the inherited Parameters bag.
		/// </summary>
		private GetComponentXpathParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public GetComponentXpath()
		{
			// Binds the bag at construction, so the accessors are never null.
			customParameterBag = new GetComponentXpathParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class GetComponentXpathParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<int> x;
			private ActivityParameter<int> y;
			private ActivityParameter<int> timeout;
			
			/// <summary>
			/// This bag targets a point given by x and y instead of an xpath, so it has no
			/// componentXpath key. The keys must match ParameterNames.
			/// </summary>
			internal GetComponentXpathParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "GetComponentXpath");
				// 0 means unset and fails validation.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// Optional, and an empty title passes.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				// Required. Empty fails validation.
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// x and y default to 0, and 0 is accepted, so when they are omitted the point
				// stays (0, 0) without any message. Negative values are not rejected.
				x = new ActivityParameter<int>(parameterBag, "x", 0);
				y = new ActivityParameter<int>(parameterBag, "y", 0);
				// Defaults to 10000, with no range check.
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
			/// Target application component x position relative to top window.
			/// </summary>
			[Description("Target application component x position relative to top window.")]
			public ActivityParameter<int> X 
			{
				get {
					return x;
				}
			}
    			
			/// <summary>
			/// Target application component y position relative to top window.
			/// </summary>
			[Description("Target application component y position relative to top window.")]
			public ActivityParameter<int> Y 
			{
				get {
					return y;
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
            /// Target application component x position relative to top window.
            /// </summary>
            public const string X = "x";

            /// <summary>
            /// Target application component y position relative to top window.
            /// </summary>
            public const string Y = "y";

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
			/// The component xpath to mark it uniquely.
			/// </summary>
			public const string ComponentXpath = "componentXpath";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public GetComponentXpathParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Only processId and windowClass are required here. x, y, windowTitle and timeout pass
		/// whatever their values, including the (0, 0) default.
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
				// IsNullOrEmpty does not reject a whitespace-only class name.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			return result;
		}
	}
}
