#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_BackDrilling
    // Guid:      696FCB09-F765-4E62-8CA1-3B44C4EA92DB
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("696FCB09-F765-4E62-8CA1-3B44C4EA92DB")]
    public interface IPCB_BackDrilling
    {		
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBackdrill();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_TopUnusedStub();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_BottomUnusedStub();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        int GetState_HoleOversize();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TV7_Layer GetState_TopBackDrillStopLayer();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TV7_Layer GetState_BottomBackDrillStopLayer();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_SourceObject();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsBackDrillLayer(TV6_Layer argLayer);
        // End BOARD_DEFS.INC
    }
}
