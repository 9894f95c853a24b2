#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_AutoTestSupport
    // Guid:      1D056C3C-A8A7-4D59-9715-FB5EDF846FAC
    //
    // The IPCB_AutoTestSupport interface provides access to functions used by automated tests.
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1D056C3C-A8A7-4D59-9715-FB5EDF846FAC")]
    public interface IPCB_AutoTestSupport
    {		
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool InTestMode();
        // End BOARD_DEFS.INC
    }
}
