#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_AreaCalculationBoard
    // Guid:      D561B5DB-E5C5-4AD8-A294-5BFD665998C1
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D561B5DB-E5C5-4AD8-A294-5BFD665998C1")]
    public interface IPCB_AreaCalculationBoard : IPCB_AreaCalculation
    {		
        // BOARD_DEFS.INC
        double GetState_Area();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Area(double argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        double GetState_ComponentsArea();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_ComponentsArea(double argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        double GetState_Density();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_CopperBodyList GetState_CopperBodyList();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        double GetState_LayerArea([MarshalAs(UnmanagedType.Interface)] IPCB_CopperBodyList argCopperBodyList, TV7_Layer argLayer);
        // End BOARD_DEFS.INC
    }
}
