/*
 * Declares the COM IOleWindow interface by its fixed IID, so a native object's window handle can
 * be read from managed code.
 */
using System;
using System.Runtime.InteropServices;

namespace ExtendedWebBrowser2
{
    [ComImport]
    [Guid("00000114-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IOleWindow
    {
        /// <summary>
        /// PreserveSig hands back the HRESULT as an int instead of throwing on failure.
        /// </summary>
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetWindow([In, Out] ref IntPtr phwnd);

        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int ContextSensitiveHelp([In, MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
    }
}
