/*
 * Declares a COM interface over a list of copper bodies, read by count and index, with export of
 * the whole list to a BSTR string.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A10DDFEE-A63B-4FFA-B409-4CB6D2D7C4A1")]
    public interface IPCB_CopperBodyList
    {
        int GetCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_CopperBody GetCopperBody(int argI);
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToString();
    }
}
