using System;
using System.Collections.Specialized;
using System.ComponentModel;
using JRunner.Tool;
using System.Drawing.Design;

namespace JRunner.Activity
{
	/// <summary>
	/// Get window information according to native win32 handle.
	/// </summary>
	[Description("Get window information according to native win32 handle.")]
	public class GetWindowInfo: ActivityBase
	{
		/// <summary>
		/// Built once per instance over the shared Parameters bag, so values set through the bag
		/// and through ActivityParameters are the same entries.
		/// </summary>
		private GetWindowInfoParameterBag customParameterBag;
		
		/// <summary>
		/// Create a new class instance.
		/// </summary>
		public GetWindowInfo()
		{
			// Parameters comes from ActivityBase and is read here in the constructor, so the bag
			// is wired before any caller can read ActivityParameters.
			customParameterBag = new GetWindowInfoParameterBag(Parameters);
		}
		
		/// <summary>
		/// The collection of input parameters this activity uses.
		/// </summary>
		[Description("The collection of input parameters this activity uses.")]
		public class GetWindowInfoParameterBag
		{
			private ActivityParameter<string> name;
			private ActivityParameter<int> processId;
			private ActivityParameter<System.IntPtr> windowHandle;
			private ActivityParameter<int> timeout;
			
			/// <summary>
			/// Each ActivityParameter binds a key in the shared bag with a default. The key strings
			/// must match ParameterNames, or a value set under one name is not the one that gets
			/// checked.
			/// </summary>
			internal GetWindowInfoParameterBag(PropertyBag parameterBag) {
				// The "name" key defaults to this activity's own name and has no public accessor
				// in this bag.
				name = new ActivityParameter<string>(parameterBag, "name", "GetWindowInfo");
				// A processId of 0 is the unset default, and CheckParameters rejects it.
				processId = new ActivityParameter<int>(parameterBag, "processId", 0);
				// IntPtr.Zero is the unset default, and CheckParameters rejects it.
				windowHandle = new ActivityParameter<System.IntPtr>(parameterBag, "windowHandle", System.IntPtr.Zero);
				// Defaults to 10000 when not supplied. No range check is applied, so 0 or a
				// negative value is passed on as it stands.
				timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
			}
    			
			/// <summary>
			/// Java application process id.
			/// </summary>
			[Description("Java application process id.")]
			public ActivityParameter<int> ProcessID 
			{
				get {
					return processId;
				}
			}
    			
			/// <summary>
			/// Window handle.
			/// </summary>
			[Description("Window handle.")]
			public ActivityParameter<System.IntPtr> WindowHandle 
			{
				get {
					return windowHandle;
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
            /// Java application process id.
            /// </summary>
            public const string ProcessID = "processId";

            /// <summary>
            /// Window handle.
            /// </summary>
            public const string WindowHandle = "windowHandle";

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
			/// Window title.
			/// </summary>
			public const string WindowTitle = "windowTitle";

			/// <summary>
			/// Window class.
			/// </summary>
			public const string WindowClass = "windowClass";
		}
		
		/// <summary>
		/// Gets the input parameters of this activity.
		/// </summary>
		[Description("Gets the input parameters of this activity.")]
		public GetWindowInfoParameterBag ActivityParameters
		{
			get {
				return customParameterBag;
			}
		}
		
		/// <summary>
		/// Adds one message for each missing input instead of stopping at the first, so every
		/// problem is reported together. It returns false if the base check or any local check
		/// fails.
		/// </summary>
		public override bool CheckParameters (StringCollection messages)
		{
			// The base result is kept and only ever lowered to false, never raised back to true.
			bool result = base.CheckParameters(messages);

			// Mandatory parameter -- processId is not 0.
			if (ActivityParameters.ProcessID.Value == 0 )
			{
				// The message names the bag key from ParameterNames, so it matches what the caller
				// set.
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.ProcessID));
				result = false;
			}

			// Mandatory parameter -- windowHandle is not null.
			if (ActivityParameters.WindowHandle.Value == System.IntPtr.Zero )
			{
				messages.Add(String.Format("Missing or invalid parameter: {0}", ParameterNames.WindowHandle));
				result = false;
			}

			return result;
		}
	}
}
