/*
 * Declares a layer iterator that can also return an IPCB_LayerObject. The eleven
 * IPCB_LayerIterator members are redeclared in the same order, and LayerObject takes the twelfth
 * slot. Even without new these declarations hide the base members, so calls through this type bind
 * to these slots.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("5F69D870-11D9-4912-AE7D-A1F8A61C830C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_LayerObjectIterator : IPCB_LayerIterator
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool First();
        
        void SetBeforeFirst();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool Next();
        
        TV7_Layer Layer();
        
        /// <summary>
        /// Each filter returns IPCB_LayerIterator, which has no LayerObject. After a chained filter
        /// call, the result must be cast back to IPCB_LayerObjectIterator before LayerObject can be
        /// called.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator AddFilter_SignalLayers();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator AddFilter_ElectricalLayers();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator AddFilter_InternalPlaneLayers();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator AddFilter_MechanicalLayers();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator AddFilter_MiscLayers();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerIterator AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
        void DoNotUse_AddFilter_LayerSet_10();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_LayerObject LayerObject();
    }
}
