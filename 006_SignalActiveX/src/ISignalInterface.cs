/*
 * Dual COM interface, callable through its vtable or IDispatch, that takes one native pointer.
 */
using System;

using System.Runtime.InteropServices;

namespace SignalActiveX
{
    [Guid("36F91F63-F5EE-4b01-9B66-E7472EF21DBE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISignalInterface
    {
        void setAdapterDllPtr(IntPtr i_AdapterDllPtr);
    }
}
