/*
 * Declares the COM interface that manages a board's collection of layer sets, reached by name,
 * index or position: it creates, updates, removes, applies and makes current sets, and imports or
 * exports them. Creating and updating come in a V6 form, taking an RT_PCB.TV6_LayerSet struct by
 * reference with a TV6_Layer, and a V7 form, taking an IPCB_LayerSet interface with a
 * Basic.TV7_Layer. Success flags cross as one-byte booleans.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    /// <summary>
    /// With InterfaceIsIUnknown, callers bind methods by vtable slot in declaration order, so
    /// inserting, removing or reordering members shifts every later slot.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7268A42F-034E-4D12-B8FE-408E1B7E07F6")]
    public interface IPCB_BoardLayerSetManager2 : RT_PCB.IPCB_BoardLayerSetManager
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_BoardLayerSet GetState_LayerSetByName([In] string argSetName);

        int GetState_Count();

        /// <summary>
        /// This is the V6 counterpart of NewLayerSetV7: the set struct goes by reference and the
        /// active layer is a TV6_Layer.
        /// </summary>
        int NewLayerSet([In] string argSetName, [In] ref RT_PCB.TV6_LayerSet argLayers, [In] RT_PCB.TV6_Layer argActive, [In, MarshalAs(UnmanagedType.I1)] bool argLocked, [In, MarshalAs(UnmanagedType.I1)] bool argCurrent, [In] int argPosition);

        int NewLayerSetV7([In] string argSetName, [In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayers, [In] Basic.TV7_Layer argActive, [In, MarshalAs(UnmanagedType.I1)] bool argLocked, [In, MarshalAs(UnmanagedType.I1)] bool argCurrent, [In] int argPosition);

        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateLayerSet([In] string argSetName, [In] RT_PCB.TV6_Layer argActive, [In] ref RT_PCB.TV6_LayerSet argLayers, [In, MarshalAs(UnmanagedType.I1)] bool argFromBot);

        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateLayerSetV7([In] string argSetName, [In] Basic.TV7_Layer argActive, [In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayers, [In, MarshalAs(UnmanagedType.I1)] bool argFromBot);

        int MakeCurrent([In] int argPos);

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_BoardLayerSet GetState_LayerSetByIndex([In] int argIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowDefaultSets();

        void SetState_ShowDefaultSets([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        int GetCurrentLayerSetId();

        [return: MarshalAs(UnmanagedType.I1)]
        bool AllLayers_Contain(Basic.TV7_Layer argLayer);

        /// <summary>
        /// These three overloads share a name, but each holds its own vtable slot, so .NET picks
        /// one by argument list while native code sees three separate methods.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateLayerSet_IPCB_BoardLayerSetManager2([MarshalAs(UnmanagedType.BStr), In] string argSetName, [In, MarshalAs(UnmanagedType.I1)] bool argFromBot);

        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateLayerSet_IPCB_BoardLayerSetManager2([MarshalAs(UnmanagedType.BStr), In] string argSetName, [MarshalAs(UnmanagedType.BStr), In] string argNewSetName, [In] Basic.TV7_Layer argActive, [MarshalAs(UnmanagedType.Interface), In] RT_PCB.IPCB_LayerSet argLayers, [In, MarshalAs(UnmanagedType.I1)] bool argFromBot);

        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateLayerSet_IPCB_BoardLayerSetManager2([MarshalAs(UnmanagedType.BStr), In] string argSetName, [In] Basic.TV7_Layer argActive, [MarshalAs(UnmanagedType.Interface), In] RT_PCB.IPCB_LayerSet argLayers, [In, MarshalAs(UnmanagedType.I1)] bool argFromBot);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ApplyLayerSet([MarshalAs(UnmanagedType.BStr), In] string argSetName, [In, MarshalAs(UnmanagedType.I1)] bool argShowError);

        Basic.TV7_Layer GetFirstLayerInSet([MarshalAs(UnmanagedType.Interface), In] RT_PCB.IPCB_LayerSet argLayerSet);

        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveLayerSet([MarshalAs(UnmanagedType.BStr)] string argSetName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckDefaultSetsForDuplicates([MarshalAs(UnmanagedType.BStr), In] string argSetName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_LayerSets();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Export_LayerSets();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ApplyCurrentLayerSet();

        /// <summary>
        /// Unlike the two NewLayerSet forms above, this one takes no arguments, so the int result
        /// is the only thing it hands back.
        /// </summary>
        int NewLayerSet_IPCB_BoardLayerSetManager2();

        int NewLayerSetFromVisible();
    }

}
