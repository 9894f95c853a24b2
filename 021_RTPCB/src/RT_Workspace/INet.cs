/*
 * Declares the COM contract a managed caller uses to query a net: its identity and descriptor
 * strings, its connected items, bus details and color. Because the interface is IUnknown-based,
 * each method takes a vtable slot in declaration order after the three IUnknown slots, so the
 * order here must match the native object exactly. The leading run of DM_ methods, up to
 * DM_BoundingRectangle_Designator, is repeated in the same order in INetClass, because COM interop
 * does not carry inherited interface members into the vtable. Item collections are exposed as an
 * indexed getter plus a separate count method.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// The Guid is the interface identity used by QueryInterface when a native object is cast to
    /// INet; changing it makes that cast fail.
    /// </summary>
    [ComVisible(true)]
    [Guid("BC97CA67-8E0B-435D-A110-8CAFD2B7ECF8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INet : IDMObject
    {
        /// <summary>
        /// The marshaler adds no reference counting or lifetime tracking to an IntPtr, so this
        /// address is only meaningful while the native object is alive.
        /// </summary>
        IntPtr DM_ObjectAdress();

        /// <summary>
        /// Interface returns arrive as COM interface pointers wrapped for managed use; argIndex is
        /// passed through unchecked, and DM_ParameterCount gives how many parameters exist.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters([In] int argIndex);

        int DM_ParameterCount();

        /// <summary>
        /// I1 marshals the result as a one-byte boolean instead of the four-byte Win32 BOOL that
        /// bool defaults to; a size mismatch misreads the value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredObject();

        int DM_LocationX();

        int DM_LocationY();

        int DM_GeneralField();

        /// <summary>
        /// The native side allocates the BSTR and the marshaler frees it after copying it into a
        /// managed string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LocationString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LongDescriptorString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ShortDescriptorString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectKindString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectKindStringForCrossProbe();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PrimaryCrossProbeString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SecondaryCrossProbeString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullCrossProbeString();

        int DM_ImageIndex();

        [return: MarshalAs(UnmanagedType.Interface)]
        IDocument DM_OwnerDocument();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentFullPath();

        int DM_CurrentSheetInstanceNumber();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_ValidForNavigation();

        int DM_NetIndex_Flat();

        int DM_NetIndex_Sheet();

        int DM_NetIndex_SubNet();

        int DM_SheetIndex_Logical();

        int DM_SheetIndex_Physical();

        /// <summary>
        /// Raw native handles, with the same lifetime caveat as DM_ObjectAdress.
        /// </summary>
        IntPtr DM_PCBObjectHandle();

        IntPtr DM_SCHObjectHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();

        /// <summary>
        /// Typed as object, so the caller must cast the returned interface pointer to whatever
        /// interface it expects; DM_SetVCSProject passes one back the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();

        void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] object argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsFormulaString([In][MarshalAs(UnmanagedType.BStr)] string argFormula);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculateParameterValue([In][MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

        /// <summary>
        /// The enum crosses as its underlying integer, so its member values must match the native
        /// numbering.
        /// </summary>
        TWorkspaceObjectId DM_ObjectKind();

        void DM_ParameterChangesClear();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetStringParameterValue([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        void DM_AddParameterBase([In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void DM_DoCrossProbeBase();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDDMObject();

        /// <summary>
        /// The struct is returned by value, so rt_basic.TRect's field layout must match the native
        /// rectangle or the coordinates come back wrong.
        /// </summary>
        rt_basic.TRect DM_BoundingRectangle();

        rt_basic.TRect DM_BoundingRectangle_Full();

        rt_basic.TRect DM_BoundingRectangle_Designator();

        /// <summary>
        /// Net-specific slots begin here; each indexed getter below pairs with a count declared
        /// after the getters, for example DM_Pins with DM_PinCount.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_AllNetItems([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_RemovedNetItems([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_Directives([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_Pins([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_PowerObjects([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_Ports([In] int argIndex);

        /// <summary>
        /// Cross-sheet connectors come back as ICrossSheet rather than INetItem.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ICrossSheet DM_CrossSheetConnectors([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_NetLabels([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_SheetEntrys([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILine DM_Lines([In] int argIndex);

        /// <summary>
        /// Sub-wires are themselves INet, so a net can be walked recursively, each level bounded by
        /// its own DM_SubWireCount.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        INet DM_SubWires([In] int argIndex);

        /// <summary>
        /// Counts run in the same order as the getters above; inserting a getter or count shifts
        /// every later slot.
        /// </summary>
        int DM_AllNetItemCount();

        int DM_RemovedNetItemCount();

        int DM_DirectiveCount();

        int DM_PinCount();

        int DM_PowerObjectCount();

        int DM_PortCount();

        int DM_CrossSheetConnectorCount();

        int DM_NetLabelCount();

        int DM_SheetEntryCount();

        int DM_LineCount();

        int DM_SubWireCount();

        TPinElectrical DM_Electric();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ElectricalString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SignalType();

        int DM_AutoNumber();

        TNetScope DM_Scope();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculatedNetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_HiddenNetName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsAutoGenerated();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsLocal();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_NetNumber();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_NetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullNetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_TooltipText([In][MarshalAs(UnmanagedType.BStr)] string argPhysicalRoomName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BusRange1();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BusRange2();

        int DM_BusRangeValue1();

        int DM_BusRangeValue2();

        int DM_BusIndex();

        int DM_BusWidth();

        Rt_Util.TBusKind DM_BusKind();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsBusElement();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsBusSection();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsBusMember();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_RangeDefinedByValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BusPrefix();

        int DM_CountOfNonPinItems();

        /// <summary>
        /// The enum argument has no MarshalAs and is passed by value as its underlying integer.
        /// </summary>
        int DM_CountOfElectricalType(TPinElectrical argElectric);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SuppressERC();

        /// <summary>
        /// Returns another INet, the parent of a bus section.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        INet DM_BusSectionParent();

        [return: MarshalAs(UnmanagedType.Interface)]
        INetItem DM_RemovedHarnessEntries([In] int argIndex);

        int DM_RemovedHarnessEntryCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_HarnessType();

        void DM_DoCrossProbe();

        /// <summary>
        /// Color as a raw 32-bit value with no conversion, the same form INetInfo uses.
        /// </summary>
        uint DM_NetColor();

        /// <summary>
        /// The IDocument argument is passed as a COM interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_HasItemOnDocument([In][MarshalAs(UnmanagedType.Interface)] IDocument argDocument);
    }
}
