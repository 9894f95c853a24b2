/*
 * Declares the .NET COM view of a signal layer object. It exposes the layer's name, V6 and V7
 * layer IDs, layer stack link, display name, copper thickness and component placement. The
 * interface is IUnknown-based, so the slots follow declaration order.
 */
using System;
using Basic;

#pragma warning disable CS1591

namespace RT_PCB {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("D896DC9A-8F33-4D47-9252-C9DAA6006147")]
    [System.Runtime.InteropServices.InterfaceType(
            System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_SignalLayer : IPCB_ElectricalLayer, IPCB_PhysicalLayer, IPCB_LayerObject {

        /// <summary>
        /// The new modifier hides the inherited I_ObjectAddress member so that this interface
        /// declares its own slot for it. Calls through an IPCB_SignalLayer reference bind to this
        /// slot.
        /// </summary>
        new IntPtr I_ObjectAddress();

        string GetState_LayerName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UsedByPrims();

        void SetState_LayerName(string argName);

        void SetState_UsedByPrims([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        TV7_Layer V7_LayerID();

        TV6_Layer V6_LayerID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_LayerStackBase LayerStack();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsInLayerStack();

        /// <summary>
        /// The explicit BStr matches the default used for the unmarked strings here. The display
        /// name depends on the TLayerNameDisplayMode passed in.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);

        int GetState_CopperThickness();

        void SetState_CopperThickness(int argValue);

        TComponentPlacementType GetState_ComponentPlacement();

        void SetState_ComponentPlacement(TComponentPlacementType argValue);
    }

}
