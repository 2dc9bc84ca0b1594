/*
 * Holds the main window title and the AWT and Swing frame class names as constants.
 */
using NUnit.Framework;

namespace JRunner.Test {
    internal static class ConnectionParameterValues
    {
		internal const string WindowTitle     = "Main Frame";
		internal const string AwtClassName    = "awt.MainFrame";
		internal const string SwingClassName  = "swing.MainFrame";
    }

}
