#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_AreaCalculation
    // Guid:      762B1784-4500-4B5F-96D0-0FD7AC32B362
    //
    // IPCB_AreaCalculation
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("762B1784-4500-4B5F-96D0-0FD7AC32B362")]
    public interface IPCB_AreaCalculation
    {		
        // BOARD_DEFS.INC
        double GetState_Area();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Area(double argValue);
        // End BOARD_DEFS.INC
    }
}
