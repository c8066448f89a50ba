/*
 * Declares by P/Invoke the user32 functions the program calls, each mapped to the Windows function
 * of the same name. It also defines the RECT layout that GetWindowRect fills.
 */
using System;
using System.Runtime.InteropServices;

namespace BraraVo
{
    /// <summary>
    /// The user32 calls the dialog makes: mouse capture, caption drag and border painting.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Sequential layout keeps the four ints in the order Windows writes them: left, top,
        /// right, bottom, in screen coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// wParam and lParam are declared as int, so the values passed must fit in 32 bits.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rect rect);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern bool InvalidateRect(IntPtr hWnd, IntPtr rect, int erase);

        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool RedrawWindow(IntPtr hWnd, IntPtr rectUpdate, IntPtr hrgnUpdate, int flags);
    }
}
