using System;
using System.Runtime.InteropServices;
using System.Text;

namespace JRunner.Tool
{
    /// <summary>
    /// Native window functions used to find windows. On Linux, user32.dll is served by the
    /// stand-in in stubs/ (libuser32.so beside this assembly).
    /// </summary>
    public static class Win32Api
    {
        /// <summary>
        /// Message that asks a window to close.
        /// </summary>
        public const uint WM_CLOSE = 0x0010;

        /// <summary>
        /// Called for each window that EnumChildWindows finds; returns false to stop.
        /// </summary>
        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetDlgCtrlID(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// Suspends the calling thread for the given number of milliseconds.
        /// </summary>
        public static void Sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
    }
}
