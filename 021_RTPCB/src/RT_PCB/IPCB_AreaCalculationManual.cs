#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_AreaCalculationManual
    // Guid:      A4EFC5B3-2629-4821-AF80-426D328FD903
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A4EFC5B3-2629-4821-AF80-426D328FD903")]
    public interface IPCB_AreaCalculationManual : IPCB_AreaCalculation
    {		
        // BOARD_DEFS.INC
        double GetState_Area();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Area(double argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AreaManualMode();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_AreaManualMode([MarshalAs(UnmanagedType.I1)] bool argValue);
        // End BOARD_DEFS.INC
    }
}
