using System;

namespace JRunner.Tool
{
    /// <summary>
    /// Find target window.
    /// </summary>
    public class FindWindow : FindWindows
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FindWindow"/> class.
        /// </summary>
        /// <param name="windowHandle">Application parent window handle.</param>
        /// <param name="windowTitle">Window title.</param>
        /// <param name="windowClass">Target component class name.</param>
        /// <param name="controlID">ID of the window to find.</param>
        /// <param name="index">The specified window's index to find.</param>
        /// <param name="processId">Application main window process id.</param>
        public FindWindow(IntPtr windowHandle, string windowTitle, string windowClass, int controlID, int index, int processId)
            : base(windowHandle, windowTitle, windowClass, controlID, index, processId)
        {
        }

        protected override bool FindAll
        {
            get { return false; }
        }

        /// <summary>
        /// Find window.
        /// </summary>
        /// <returns>The specified window's handle.</returns>
        public IntPtr Execute()
        {
            // The base search fills WindowHandlesFound; FindAll returns false here, so the base is
            // asked to stop at the first match.
            base.Execute();

            IntPtr result = IntPtr.Zero;
            // A null or empty result list gives IntPtr.Zero, which callers must treat as "not
            // found".
            if (this.WindowHandlesFound != null &&
                this.WindowHandlesFound.Count > 0)
            {
                result = this.WindowHandlesFound[0];
            }

            return result;
        }
    }
}
