/*
 * Exposes a COM interface with two vtable slots: one returns a pad as IPCB_Pad2, the other takes
 * and returns nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7BC113C7-1D9D-4AB7-ACF3-3A0B775DE9FA")]
    public interface IPCB_PinPairTiePoint
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Pad2 GetState_TiePointPad();
        void DoNotUse_GetState_PinPairs_1();
    }
}
