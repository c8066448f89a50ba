using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security;

namespace SignalActiveX
{
    /// <summary>
    /// Skips the runtime security stack walk on each native call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal sealed class Win32
    {
        public enum Message
        {
            WM_NCCALCSIZE = 0x0083,
            WM_SIZE = 0x05,
            WM_QUERYENDSESSION = 0x0011,
            WM_ENDSESSION = 0x0016,
            WM_CLOSE = 0x0010
        }

        /* See Winuser.h in C:\Program Files\Microsoft SDKs\Windows\v6.0A\Include */
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HTCAPTION after ReleaseCapture makes Windows move the
        /// window as if its title bar were dragged.
        /// </summary>
        public const int HTCAPTION = 0x02;

        const string USER32 = "User32.DLL";

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern int ReleaseCapture();

        /* Wrapper to send a message. Message would be e.g A1 (which you 
         * can readily find in winuser.h) */
        [DllImport(USER32)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
    }
}
