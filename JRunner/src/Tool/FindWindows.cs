using System;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Text;

namespace JRunner.Tool {
	/// <summary>
	/// Find windows with specific attributes.
	/// </summary>
	public class FindWindows
	{
		/// <summary>
		/// Buffer length in characters for class names and titles; longer text is truncated before
		/// the regex sees it.
		/// </summary>
		private const int MaxStringSize = 2048;
		
		private IntPtr _windowHandle;
		private System.Collections.ObjectModel.Collection<IntPtr> _windowHandlesFound;
		private System.Text.RegularExpressions.Regex regexTitle;
		private System.Text.RegularExpressions.Regex regexClass;
		private int count;
		
		/// <summary>
		/// -1 in controlID, index or processId means that filter is off.
		/// </summary>
		private int controlID = -1;
		private int index = -1;
		private int processId = -1;
		
		#region Properties
		
		/// <summary>
		/// Gets or sets the window handle.
		/// </summary>
		/// <value>The window handle.</value>
		protected virtual IntPtr WindowHandle {
			get { return _windowHandle; }
			set { _windowHandle = value; }
		}
		/// <summary>
		/// Gets or sets the window title to match against, in a regular expression form.
		/// </summary>
		/// <value>The regular expression to match against the window title.</value>
		protected virtual System.Text.RegularExpressions.Regex RegexTitle {
			get { return regexTitle; }
			set { regexTitle = value; }
		}
		/// <summary>
		/// Gets or sets the window class to match against, in a regular expression form.
		/// </summary>
		/// <value>The regular expression to match against the window class.</value>
		protected virtual System.Text.RegularExpressions.Regex RegexClass {
			get { return regexClass; }
			set { regexClass = value; }
		}
		/// <summary>
		/// Gets or sets the control ID to match against.
		/// </summary>
		/// <value>The control ID.</value>
		protected virtual int ControlID {
			get { return controlID; }
			set { controlID = value; }
		}
		/// <summary>
		/// Gets or sets the window handles that are found using the specified conditions.
		/// </summary>
		/// <value>The window handles found.</value>
		protected virtual Collection<IntPtr> WindowHandlesFound {
			get { return _windowHandlesFound; }
			set { _windowHandlesFound = value; }
		}
		/// <summary>
		/// Gets or sets the sibling window index to match against.
		/// </summary>
		/// <value>The index of sibling window.</value>
		protected virtual int Index {
			get { return index; }
			set { index = value; }
		}
		/// <summary>
		/// Gets a value indicating whether this instance is configured to 
		/// find all windows.  This is a constant value for this class.
		/// </summary>
		/// <value><c>true</c> if find all; otherwise, <c>false</c>.</value>
		protected virtual bool FindAll {
			get { return true; }
		}
		
		#endregion
		
		/// <summary>
		/// Finds the windows that match a given set of criteria.
		/// </summary>
		/// <returns>Window handle.</returns>
		public virtual Collection<IntPtr> Execute()
		{
		    // Sibling counting restarts at -1 so the first direct child gets index 0. Without this
		    // reset, a second Execute on the same instance would keep counting from the previous
		    // run.
		    this.count = -1;
			this._windowHandlesFound = new Collection<IntPtr>();
			Win32Api.EnumWindowsProc callbackMethod = this.EnumWindowsCallback;
			// The delegate is pinned by a GC handle so it stays alive while native code calls back
			// into it during enumeration; it is freed only after EnumChildWindows returns.
			GCHandle gchCallback = GCHandle.Alloc(callbackMethod);
			// EnumChildWindows walks all descendants, not only direct children; the index filter
			// narrows to direct children itself.
			Win32Api.EnumChildWindows(this._windowHandle, callbackMethod, 0);
			gchCallback.Free();
			return this._windowHandlesFound;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FindWindows"/> class.
		/// </summary>
		/// <param name="windowHandle">Window handle.</param>
		/// <param name="windowTitle">Window title.</param>
		/// <param name="windowClass">Window class.</param>
		/// <param name="controlID">Control ID.</param>
		/// <param name="index">Sibling number.</param>
		/// <param name="processId">Process ID.</param>
		public FindWindows(IntPtr windowHandle, string windowTitle, string windowClass, int controlID, int index, int processId)
		{
			_windowHandle = windowHandle;
			// An empty or null title or class disables that filter rather than matching only empty
			// text. Non-empty input is a regex, so a partial match anywhere in the text passes.
			this.RegexTitle = string.IsNullOrEmpty(windowTitle) ? null : new Regex(windowTitle);
			this.RegexClass = string.IsNullOrEmpty(windowClass) ? null : new Regex(windowClass);
			this.controlID = controlID;
			this.index = index;
			this.processId = processId;
		}
		
		/// <summary>
		/// Callback method for the <see cref="Win32Api.EnumChildWindows"/> method.
		/// </summary>
		/// <param name="testHWnd">The current child window handle.</param>
		/// <param name="notUsed">Not used.</param>
		/// <returns><c>true</c> to continue enumeration, otherwise <c>false</c>.</returns>
		protected virtual bool EnumWindowsCallback(IntPtr testHWnd, IntPtr notUsed)
	    {
			//Filter the window to see if it matches
			bool filtered = this.TestFilters(testHWnd);
			
			if(filtered)
			{
				//Add the window to the collection of matched windows.
				this._windowHandlesFound.Add(testHWnd);
			}
			
			//Check if should continue testing before this method is called again.
			return this.FindAll || !filtered;
		}
		/// <summary>
		/// Tests all the test filters against the current window.
		/// </summary>
		/// <param name="testHwnd">Window handle to test.</param>
		/// <returns><c>true</c> if all filters pass, otherwise <c>false</c>.</returns>
		private bool TestFilters(IntPtr testHwnd)
		{
			//Assume that the window has passed all the filters.
			bool found = this.TestIndexFilter(testHwnd);
			// The index filter must run first and on every window, because it advances the sibling
			// counter; moving it after another filter would skip counting windows that fail that
			// filter.
			if(found) { found = this.TestControlIDFilter(testHwnd); }
			if(found) { found = this.TestClassNameFilter(testHwnd); }
			if(found) { found = this.TestWindowTitleFilter(testHwnd); }
			if(found) { found = this.TestProcessIdFilter(testHwnd); }
			return found;
		}
		/// <summary>
		/// Tests the index filter.
		/// </summary>
		/// <param name="testHwnd">Window handle to test.</param>
		/// <returns><c>true</c> if the window is a match for this filter, otherwise <c>false</c>.</returns>
		private bool TestIndexFilter(IntPtr testHwnd)
		{
			//Assume that the test will pass if the index is not to be used.
			bool found = true;
			if(this.Index > -1)
			{
				//See if the testHwnd is a direct child of the parent, continue only if it is
				IntPtr parent = Win32Api.GetParent(testHwnd);
				if(parent == this._windowHandle)
				{
					//Retrieve the child relationship, if it matches the index stop the search
					//Count the number of children of this parent as we go.
					this.count++;
					if(this.Index != this.count)
					{
						//Continue to the next testHwnd
						found = false;
					}
				} 
				else 
				{
					//Continue to the next testHwnd
					found = false;
				}
			}
			return found;
		}
		/// <summary>
		/// Tests the control ID filter.
		/// </summary>
		/// <param name="testHwnd">Window handle to test.</param>
		/// <returns><c>true</c> if the window is a match for this filter, otherwise <c>false</c>.</returns>
		private bool TestControlIDFilter(IntPtr testHwnd)
		{
			//Assume that the test will pass if the control ID is not to be used.
			bool found = true;
			if(this.ControlID > -1)
			{
				int currentControlId = Win32Api.GetDlgCtrlID(testHwnd);
				// With a non-negative root handle, a matching control ID also requires the window
				// to be a direct child of the root, since IDs are only unique among siblings.
				if(this.ControlID != currentControlId || this._windowHandle.ToInt32() > -1 && Win32Api.GetParent(testHwnd) != this._windowHandle)
				{
					found = false;
				}
			}
			return found;
		}
		/// <summary>
		/// Tests the class name filter.
		/// </summary>
		/// <param name="testHwnd">Window handle to test.</param>
		/// <returns><c>true</c> if the window is a match for this filter, otherwise <c>false</c>.</returns>
		private bool TestClassNameFilter(IntPtr testHwnd)
		{
			//Assume that the test will pass if the name is not to be used.
			bool found = true;
			if(this.RegexClass != null)
			{
				StringBuilder className = new StringBuilder(MaxStringSize);
				Win32Api.GetClassName(testHwnd, className, MaxStringSize);
				found = this.RegexClass.IsMatch(className.ToString());
			}
			return found;
		}
		/// <summary>
		/// Tests the window title filter.
		/// </summary>
		/// <param name="testHwnd">Window handle to test.</param>
		/// <returns><c>true</c> if the window is a match for this filter, otherwise <c>false</c>.</returns>
		private bool TestWindowTitleFilter(IntPtr testHwnd)
		{
			//Assume that the test will pass if the name is not to be used
			bool found = true;
			if(this.RegexTitle != null)
			{
				StringBuilder windowText = new StringBuilder(MaxStringSize);
				Win32Api.GetWindowText(testHwnd, windowText, MaxStringSize);
				found = this.RegexTitle.IsMatch(windowText.ToString());
			}
			return found;
		}
		/// <summary>
		/// Tests the process ID filter.
		/// </summary>
		/// <param name="testHwnd">Window handle to test.</param>
		/// <returns><c>true</c> if the window is a match for this filter, otherwise <c>false</c>.</returns>
		private bool TestProcessIdFilter(IntPtr testHwnd)
		{
			//Assume that the test will pass if the process ID is not to be used.
			bool found = true;
			if(processId != -1)
			{
				uint windowProcessId;
				Win32Api.GetWindowThreadProcessId(testHwnd, out windowProcessId);
				// The native id is unsigned and is compared after a cast to int, so ids above
				// int.MaxValue compare as negative numbers.
				found = (processId == (int)windowProcessId);
			}
			return found;
		}
	}
}
