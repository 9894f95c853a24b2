/*
 * Declares an indexed COM list of full components: callers read GetCount and fetch each entry
 * through GetItem, because the interface offers no enumerator.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F6B6553D-2148-4773-8BDF-F7823C491F96")]
    public interface IPCB_FullComponentList
    {
        int GetCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_FullComponent GetItem(int argIndex);
    }
}
