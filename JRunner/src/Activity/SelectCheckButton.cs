using System;
using System.ComponentModel;
using System.Collections.Specialized;

using JRunner.Tool;

namespace JRunner.Activity
{
	/// <summary>
	/// Make a selection to a check-box, raido-button and toggle-button.
	/// </summary>
		[Description("Make a selection to a check-box, raido-button and toggle-button.")]
		public class SelectCheckButton: ActivityBase
		{
			/// <summary>
			/// Typed view over the base Parameters bag; created in the constructor so it always
			/// wraps this instance's bag.
			/// </summary>
			SelectCheckBoxParameterBag customParameterBag;
				
			/// <summary>
			/// Default constructor for the activity class.
			/// This will establish an instance of the parameter bag specific to
			/// this activity type.
			/// <see cref="SelectCheckButton"/>
			/// <see cref="Activity.ActivityBase()"/>
			/// </summary>
			public SelectCheckButton()
			{
				customParameterBag = new SelectCheckBoxParameterBag(Parameters);
			}
			/// <summary>
			/// Gets the input parameters of this activity.
			/// </summary>
			/// <value>The activity input paramemters.</value>
			[Description("Gets the input parameters of this activity.")]
			public SelectCheckBoxParameterBag ActivityParameters
			{
				get { return customParameterBag; }
			}
			/// <summary>
			/// Checks the given input parameters and verify
			/// if there is any missing but mandatory parameters.
			/// </summary>
			/// <param name="messages">A list of error messages 
			/// indicating which are the parameters that should not be empty</param>
			/// <returns>True if all required parameters are not empty, otherwise, False</returns>
			public override bool CheckParameters(System.Collections.Specialized.StringCollection messages)
			{
				// Base checks run first; every missing field adds its own message so all problems
				// are reported at once.
				bool valid = base.CheckParameters(messages);
				
				// verify if the string parameter is missing
				if(this.ActivityParameters.ProcessID.Value == 0)
				{
					messages.Add(String.Format("Missing or invalid parameter: {0}", "processId"));
					valid = false;
				}

				// verify if the string parameter is missing
				if(String.IsNullOrEmpty(this.ActivityParameters.WindowClass.Value))
				{
					messages.Add(String.Format("Missing or invalid parameter: {0}", "windowClass"));
					valid = false;
				}
				
				// verify if the string parameter is missing
				if(String.IsNullOrEmpty(this.ActivityParameters.ComponentXpath.Value))
				{
					messages.Add(String.Format("Missing or invalid parameter: {0}", "componentXpath"));
					valid = false;
				}

				return valid;
			}
			/// <summary>
			/// The collection of input parameters this activity uses.
			/// </summary>
			[Description("The collection of input parameters this activity uses.")]
			public class SelectCheckBoxParameterBag
			{
				/// <summary>
				/// Constructor that receives the parameter bag of the owner Activity instance.
				/// </summary>
				/// <param name="parameterBag"></param>
				internal SelectCheckBoxParameterBag(PropertyBag parameterBag)
				{
					// Each parameter is registered in the shared bag under its key with a default;
					// keys must match ParameterNames.
					this.name = new ActivityParameter<string>(parameterBag, "name", "SelectCheckButton");
					this.processId = new ActivityParameter<int>(parameterBag, "processId", 0);
					this.windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", String.Empty);
					this.windowClass= new ActivityParameter<string>(parameterBag, "windowClass", String.Empty);
					this.componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", String.Empty);
					this.timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
					// Defaults to false, so an unset flag clears the control rather than selecting
					// it.
					this.isSelected= new ActivityParameter<bool>(parameterBag, "isSelected", false);
				}
				private ActivityParameter<string> name;
				private ActivityParameter<int>processId;
				private ActivityParameter<string>windowTitle;
				private ActivityParameter<string>windowClass;
				private ActivityParameter<string>componentXpath;
				private ActivityParameter<int>timeout;
				private ActivityParameter<bool>isSelected;

				/// <summary>
				/// Target application process id.
				/// </summary>
				[Description("Target application process id.")]
				public ActivityParameter<int> ProcessID
				{ 
					get{ return processId; } 
				} 
				/// <summary>
				/// Target application window title.
				/// </summary>
				[Description("Target application window title.")]
				public ActivityParameter<string> WindowTitle
				{ 
					get{ return windowTitle; } 
				} 
				/// <summary>
				/// Target application window class name.
				/// </summary>
				[Description("Target application window class name.")]
				public ActivityParameter<string> WindowClass
				{ 
					get{ return windowClass; } 
				} 
				/// <summary>
				/// Target application component xpath.
				/// </summary>
				[Description("Target application component xpath.")]
				public ActivityParameter<string> ComponentXpath
				{ 
					get{ return componentXpath; } 
				} 
				/// <summary>
				/// Timeout of retrieving activity return value.
				/// </summary>
				[Description("Timeout of retrieving activity return value.")]
				public ActivityParameter<int> Timeout
				{ 
					get{ return timeout; } 
				} 
				/// <summary>
				/// The flag to make it selected or not.
				/// </summary>
				[Description("The flag to make it selected or not.")]
				public ActivityParameter<bool> IsSelected
				{
					get{ return isSelected; } 
				} 
			}
			
			public static class OutputKeys
			{
				public const string Success = "success";
			}
			
			/// <summary>
			/// Key strings for the bag; must stay equal to the names used in the parameter bag
			/// constructor.
			/// </summary>
			public static class ParameterNames
			{
				public const string ProcessID = "processId";
				public const string WindowTitle = "windowTitle";
				public const string WindowClass = "windowClass";
				public const string ComponentXpath = "componentXpath";
				public const string Timeout = "timeout";
				public const string IsSelected = "isSelected";
			}

		}
}
