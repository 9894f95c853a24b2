/*
 * Declares the COM interface for a physical layer, giving early-bound access to its name, a
 * used-by-primitives flag, its V7 and V6 layer IDs and the layer stack that holds it. Slots follow
 * declaration order, so the members must keep the native sequence.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("802F9B9C-136D-49DF-A716-3C6F1BDEC9BC")]
    public interface IPCB_PhysicalLayer : RT_PCB.IPCB_LayerObject
    {
        System.IntPtr I_ObjectAddress();
        System.String GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_UsedByPrims();
        void SetState_LayerName(System.String argName);
        void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        Basic.TV7_Layer V7_LayerID();
        RT_PCB.TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean IsInLayerStack();
        /// <summary>
        /// The display name comes back as a BSTR, which the marshaler copies and frees.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        System.String GetState_LayerDisplayName(RT_PCB.TLayerNameDisplayMode argValue);
    }
}
