using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Execute a Java object method.
	/// </summary>
	[Description("Execute a Java object method.")]
	public class ExecuteMethod: ActivityBase
	{
		/// <summary>
		/// A typed view over the inherited Parameters bag.
		/// </summary>
		private ExecuteMethodParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public ExecuteMethod()
		{
			// Built in the constructor so that ActivityParameters is available straight away.
			customParameterBag = new ExecuteMethodParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class ExecuteMethodParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<string> windowTitle;
			private ActivityParameter<string> windowClass;
			private ActivityParameter<string> componentXpath;
			private ActivityParameter<string> methodName;
			private ActivityParameter<string> methodSignature;
			private ActivityParameter<string> methodParameters;
			private ActivityParameter<int> timeout;
			
			/// <summary>
			/// Keys must match ParameterNames. The method name, signature and parameters are plain
			/// strings that default to empty.
			/// </summary>
			internal ExecuteMethodParameterBag(PropertyBag parameterBag) {
				name = new ActivityParameter<string>(parameterBag, "name", "ExecuteMethod");
				// A processId of 0 fails validation.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// Optional. An empty title passes.
				windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", string.Empty);
				windowClass = new ActivityParameter<string>(parameterBag, "windowClass", string.Empty);
				// Required. Empty fails validation.
				componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", string.Empty);
				// Required. Empty fails validation.
				methodName = new ActivityParameter<string>(parameterBag, "methodName", string.Empty);
				// The signature is an unparsed string. Nothing here checks its format, or that it
				// agrees with methodParameters.
				methodSignature = new ActivityParameter<string>(parameterBag, "methodSignature", string.Empty);
				// Passed as one string. Its format is not validated here, and empty is allowed.
				methodParameters = new ActivityParameter<string>(parameterBag, "methodParameters", string.Empty);
				// Defaults to 10000, and no bounds are enforced.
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
			/// Java method name.
			/// </summary>
			[Description("Java method name.")]
			public ActivityParameter<string> MethodName 
			{
				get {
					return methodName;
				}
			}
    			
			/// <summary>
			/// Java method signature.
			/// </summary>
			[Description("Java method signature.")]
			public ActivityParameter<string> MethodSignature 
			{
				get {
					return methodSignature;
				}
			}
    			
			/// <summary>
			/// Java method parameters.
			/// </summary>
			[Description("Java method parameters.")]
			public ActivityParameter<string> MethodParameters 
			{
				get {
					return methodParameters;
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
            /// Java method name.
            /// </summary>
            public const string MethodName = "methodName";

            /// <summary>
            /// Java method signature.
            /// </summary>
            public const string MethodSignature = "methodSignature";

            /// <summary>
            /// Java method parameters.
            /// </summary>
            public const string MethodParameters = "methodParameters";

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
			/// Java method return value.
			/// </summary>
			public const string ReturnValue = "returnValue";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public ExecuteMethodParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Checks processId, windowClass, componentXpath and methodName. The signature and
		/// parameters are not validated.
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
				// Whitespace-only values pass IsNullOrEmpty.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowClass));
				result = false;
			}

			// Mandatory parameter -- componentXpath is not null.
			if (String.IsNullOrEmpty(ActivityParameters.ComponentXpath.Value))
			{
				// The xpath is required, because it selects the object whose method is called.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ComponentXpath));
				result = false;
			}

			// Mandatory parameter -- methodName is not null.
			if (String.IsNullOrEmpty(ActivityParameters.MethodName.Value))
			{
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.MethodName));
				result = false;
			}

			return result;
		}
	}
}
