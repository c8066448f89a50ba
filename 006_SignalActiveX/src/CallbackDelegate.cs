/*
 * Delegate types for callbacks; CallBack uses stdcall when marshalled to a native function
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace SignalActiveX
{

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate bool CallBack(IntPtr hWnd, Int32 wMsg, Int32 wParam, Int32 lParam);

    public delegate void DelegateAddString(string s);

    public delegate void DelegateThreadFinished();
}
