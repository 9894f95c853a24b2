/*
 * Declares the COM interface for an overlay layer: its name, a used-by-primitives flag, V7 and V6
 * layer IDs, a layer stack and a display name chosen by mode.
 */
using System;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("23447843-0C7D-4B7A-99F9-62E62948BD06")]
    public interface IPCB_OverlayLayer : IPCB_PhysicalLayer, IPCB_LayerObject
    {
        IntPtr I_ObjectAddress();
        string GetState_LayerName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UsedByPrims();
        void SetState_LayerName(string argName);
        void SetState_UsedByPrims([MarshalAs(UnmanagedType.I1)] bool argValue);
        TV7_Layer V7_LayerID();
        TV6_Layer V6_LayerID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerStackBase LayerStack();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInLayerStack();
        /// <summary>
        /// BStr is also the interop default for string returns, so this matches GetState_LayerName.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LayerDisplayName(TLayerNameDisplayMode argValue);
    }
}
