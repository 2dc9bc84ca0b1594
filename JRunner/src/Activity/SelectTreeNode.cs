using System;
using System.ComponentModel;
using System.Collections.Specialized;

using JRunner.Tool;

namespace JRunner.Activity
{
	/// <summary>
	/// Make a selection within a tree.
	/// </summary>
		[Description("Make a selection within a tree.")]
		public class SelectTreeNode: ActivityBase
		{
			/// <summary>
			/// Typed view over the base Parameters bag; created in the constructor so it always
			/// wraps this instance's bag.
			/// </summary>
			SelectTreeNodeParameterBag customParameterBag;
				
			/// <summary>
			/// Default constructor for the activity class.
			/// This will establish an instance of the parameter bag specific to
			/// this activity type.
			/// <see cref="SelectTreeNode"/>
			/// <see cref="Activity.ActivityBase()"/>
			/// </summary>
			public SelectTreeNode()
			{
				customParameterBag = new SelectTreeNodeParameterBag(Parameters);
			}
			/// <summary>
			/// Gets the input parameters of this activity.
			/// </summary>
			/// <value>The activity input paramemters.</value>
			[Description("Gets the input parameters of this activity.")]
			public SelectTreeNodeParameterBag ActivityParameters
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
				// Base checks run first so their messages come before this class's; every failing
				// field adds its own message instead of stopping at the first.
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
			public class SelectTreeNodeParameterBag
			{
				/// <summary>
				/// Constructor that receives the parameter bag of the owner Activity instance.
				/// </summary>
				/// <param name="parameterBag"></param>
				internal SelectTreeNodeParameterBag(PropertyBag parameterBag)
				{
					// Each parameter is registered in the shared bag under its key with a default;
					// these keys must match the ParameterNames constants.
					this.name = new ActivityParameter<string>(parameterBag, "name", "SelectTreeNode");
					this.processId = new ActivityParameter<int>(parameterBag, "processId", 0);
					this.windowTitle = new ActivityParameter<string>(parameterBag, "windowTitle", String.Empty);
					this.windowClass= new ActivityParameter<string>(parameterBag, "windowClass", String.Empty);
					this.componentXpath = new ActivityParameter<string>(parameterBag, "componentXpath", String.Empty);
					// Default timeout of 10000, in whatever unit the consumer of Timeout uses.
					this.timeout = new ActivityParameter<int>(parameterBag, "timeout", CommonParameterValues.MaxWaitTime);
					// An empty treeXpath is allowed by CheckParameters.
					this.treeXpath = new ActivityParameter<string>(parameterBag, "treeXpath", String.Empty);
				}
				private ActivityParameter<string> name;
				private ActivityParameter<int>processId;
				private ActivityParameter<string>windowTitle;
				private ActivityParameter<string>windowClass;
				private ActivityParameter<string>componentXpath;
				private ActivityParameter<int>timeout;
				private ActivityParameter<string>treeXpath;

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
				/// XPath of the tree node, zero-based.
				/// </summary>
				[Description("XPath of the tree node, zero-based.")]
				public ActivityParameter<string> TreeXpath
				{
					get{ return treeXpath; } 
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
				public const string TreeXpath = "treeXpath";
			}

		}
}
