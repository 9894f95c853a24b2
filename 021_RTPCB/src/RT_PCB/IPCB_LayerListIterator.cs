/*
 * Declares a layer iterator contract that redeclares all eleven IPCB_LayerIterator members with
 * new, in the same order, so its first eleven slots match the base. Three more members follow,
 * each taking no argument and returning nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;

namespace RT_PCB
{
    [Guid("991E38D3-41E7-4863-AA41-1E3B7E361ABE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_LayerListIterator : IPCB_LayerIterator
    {
        [return: MarshalAs(UnmanagedType.I1)]
        new bool First();

        new void SetBeforeFirst();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool Next();

        new TV7_Layer Layer();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerIterator AddFilter_SignalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerIterator AddFilter_ElectricalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerIterator AddFilter_InternalPlaneLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerIterator AddFilter_MechanicalLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerIterator AddFilter_MiscLayers();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IPCB_LayerIterator AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);

        new void DoNotUse_AddFilter_LayerSet_10();
        /// <summary>
        /// These trailing members hold the slots after the eleven shared ones; removing or
        /// reordering any of them shifts every slot that follows it.
        /// </summary>
        void DoNotUse_GetForward_0();
        void DoNotUse_SetForward_1();
        
        void DoNotUse_GetIndex_2();
    }
}
