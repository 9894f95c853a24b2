/*
 * Declares the COM contract for a mechanical layer object. It covers the layer's name, a
 * used-by-primitives flag, its V7 and V6 layer identifiers, the layer stack it belongs to, display
 * name and display settings, an enabled flag, a kind, and a query for a mirrored layer on a given
 * board. As an IUnknown-based interface, its members are vtable slots in declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("C23C218C-95EE-4B9A-B950-78FFD6978B9A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_MechanicalLayer : IPCB_LayerObject
    {
        IntPtr I_ObjectAddress();
        string GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UsedByPrims();
        void SetState_LayerName(string argName);
        void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        Basic.TV7_Layer V7_LayerID();
        TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInLayerStack();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MechLayerEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayInSingleLayerMode();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LinkToSheet();
        void SetState_MechLayerEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DisplayInSingleLayerMode([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_LinkToSheet([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// This method returns two values. The one-byte bool is the call's result, and the mirrored
        /// layer is written through the out parameter. The board is passed in as a COM interface
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool MirroredLayer(out Basic.TV7_Layer argMirrorLayer, [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        TMechanicalLayerKind GetState_Kind();
        void SetState_Kind(TMechanicalLayerKind argValue);
    }
}
