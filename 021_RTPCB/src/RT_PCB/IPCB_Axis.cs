#pragma warning disable 828

using Melnotro.Edp.Interfaces.Dxp;

using System;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace RT_PCB
{
    //..................................................................................................................
    // Interface: IPCB_Axis
    // Guid:      F2CBDF3D-C835-4CBC-9277-F8720D0C73F8
    //..................................................................................................................
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F2CBDF3D-C835-4CBC-9277-F8720D0C73F8")]
    public interface IPCB_Axis
    {		
        // BOARD_DEFS.INC
        string GetState_Name();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Name(string argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        TCoordPoint3D GetState_Origin();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_Origin(TCoordPoint3D argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        float GetState_DirectionX();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_DirectionX(float argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        float GetState_DirectionY();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_DirectionY(float argValue);
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        float GetState_DirectionZ();
        // End BOARD_DEFS.INC
        // BOARD_DEFS.INC
        void SetState_DirectionZ(float argValue);
        // End BOARD_DEFS.INC
    }
}
