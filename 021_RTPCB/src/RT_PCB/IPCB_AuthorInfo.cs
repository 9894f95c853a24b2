#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_AuthorInfo
    // Guid:      4F120D73-F203-4AF0-8235-F03B740CD4CF
    //
    // IPCB_AuthorInfo.
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4F120D73-F203-4AF0-8235-F03B740CD4CF")]
    public interface IPCB_AuthorInfo
    {		
        // BOARD_DEFS.INC
        string GetID();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetSource();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        string GetTitle();
        // End BOARD_DEFS.INC
    }
}
