/*
 * Declares the COM contract for walking over board layers: First, SetBeforeFirst and Next move the
 * position, with First and Next reporting a one-byte bool, and Layer reads a TV7_Layer. Each
 * AddFilter method returns an IPCB_LayerIterator, so calls can be chained in one expression.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("C7FBFF9D-365F-43E5-8A08-F1B1430FB47A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_LayerIterator
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool First();
        void SetBeforeFirst();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Next();
        TV7_Layer Layer();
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
        /// <summary>
        /// This member takes no argument and returns nothing, yet it still holds a vtable slot.
        /// IPCB_LayerObjectIterator redeclares it just before LayerObject, so dropping it there
        /// would shift that slot.
        /// </summary>
        void DoNotUse_AddFilter_LayerSet_10();
    }
}
