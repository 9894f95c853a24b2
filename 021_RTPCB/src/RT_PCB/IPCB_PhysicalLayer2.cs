/*
 * Declares a second COM interface for a physical layer that repeats every member of
 * IPCB_PhysicalLayer in the same order. It then adds getters and setters for electrical
 * resistivity and an additive-layer flag in the last four slots. It has its own Guid, so a native
 * object has to be queried for it separately.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("66C2D918-E939-49BF-A147-3F897410B5E2")]
    public interface IPCB_PhysicalLayer2 : RT_PCB.IPCB_LayerObject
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
        [return: MarshalAs(UnmanagedType.BStr)]
        System.String GetState_LayerDisplayName(RT_PCB.TLayerNameDisplayMode argValue);
        System.Double GetElectricalResistivity();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetIsAdditiveLayer();
        /// <summary>
        /// [In] on a Double only marks the direction; a value type is passed by value and never
        /// copied back.
        /// </summary>
        void SetElectricalResistivity([In] System.Double argValue);
        void SetIsAdditiveLayer([In][MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
    }
}
