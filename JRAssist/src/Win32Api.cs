/*
 * Declares the user32 functions the finder uses to read the cursor position, find the window under
 * it, and read that window's process, title and class. Others walk parents and children, convert
 * between client and screen points, read the window bounds, and take or release mouse capture.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace JRAssist
{
    /// <summary>
    /// Native window functions of the finder. On Linux, user32.dll is served by the stand-in in
    /// stubs/ (libuser32.so beside the program).
    /// </summary>
    internal static class Win32Api
    {
        /// <summary>
        /// Sequential layout with Int32 fields matches the native POINT of two 32-bit integers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct POINT
        {
            internal Int32 X;
            internal Int32 Y;
        }

        /// <summary>
        /// Right and Bottom lie past the last pixel, so a window with Left 100 and Right 400 is 300
        /// wide.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            internal Int32 Left;
            internal Int32 Top;
            internal Int32 Right;
            internal Int32 Bottom;
        }

        /// <summary>
        /// Called for each window that EnumChildWindows finds; returns false to stop.
        /// </summary>
        internal delegate Boolean EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern Boolean GetCursorPos(ref POINT lpPoint);

        [DllImport("user32.dll")]
        internal static extern IntPtr WindowFromPoint(Int32 x, Int32 y);

        /// <summary>
        /// The thread id is returned, and the process id is written through the ref argument.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern UInt32 GetWindowThreadProcessId(IntPtr hWnd, ref UInt32 lpdwProcessId);

        /// <summary>
        /// CharSet.Unicode calls the wide-character variant. nMaxCount counts the terminating null,
        /// and the return value is the number of characters copied.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern Int32 GetWindowText(IntPtr hWnd, StringBuilder lpString, Int32 nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern Int32 GetClassName(IntPtr hWnd, StringBuilder lpClassName, Int32 nMaxCount);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetParent(IntPtr hWnd);

        /// <summary>
        /// The delegate passed in must stay referenced until the call returns.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern Boolean EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern Boolean ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("user32.dll")]
        internal static extern Boolean ScreenToClient(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("user32.dll")]
        internal static extern Boolean GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        internal static extern IntPtr SetCapture(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern Boolean ReleaseCapture();
    }
}
