/*
 * Gives indexed read access to region shapes: Count returns their number as a 4-byte int, and
 * Items fetches one by index.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6189F703-980D-472A-B1EA-60151FD7101C")]
    public interface IPCB_Shapes
    {
        [return: MarshalAs(UnmanagedType.I4)]
        int Count();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_RegionShape Items([MarshalAs(UnmanagedType.I4), In] int argIndex);
    }
}
