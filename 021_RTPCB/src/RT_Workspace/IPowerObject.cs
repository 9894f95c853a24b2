/*
 * Declares the COM-visible view of a power object net item, with the same member list, in the same
 * order, as the port interface. Calls go through the native vtable. Strings cross as BSTRs,
 * booleans as single bytes, objects as interface pointers, and handles as raw IntPtr values. Since
 * PreserveSig is absent, each method is read as returning an HRESULT that carries the declared
 * result as its hidden out value, so native failures reach managed callers as exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace;

/// <summary>
/// Slot positions come from declaration order after IUnknown's three entries; members inherited in
/// C# contribute none, hence their repetition here. Changing the order or count of members
/// misroutes every subsequent call.
/// </summary>
[Guid("0C9D10E7-B73D-42C4-9F45-0B1E771CC15B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IPowerObject : INetItem, IDMObject
{
    /// <summary>
    /// This is a bare native address that no garbage collection or COM reference counting covers.
    /// </summary>
    IntPtr DM_ObjectAdress();

    /// <summary>
    /// A non-null interface pointer is wrapped in a runtime-callable wrapper; a null one maps to
    /// null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IParameter DM_Parameters(int argIndex);

    int DM_ParameterCount();

    /// <summary>
    /// One-byte boolean marshalling, not the default four-byte BOOL. A mismatch would read garbage
    /// bytes above the native value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsInferredObject();

    int DM_LocationX();

    int DM_LocationY();

    int DM_GeneralField();

    /// <summary>
    /// The returned BSTR is converted to a managed string and the native copy is released by the
    /// marshaller.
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
    /// These are native handles as IntPtr; the two members that follow return handle strings
    /// instead.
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
    /// The object return type is marshalled as an interface pointer, so callers cast it to the
    /// interface they need.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    object DM_GetVCSProject();

    /// <summary>
    /// Because the argument is [In] only, any change the native side makes to it is not marshalled
    /// back.
    /// </summary>
    void DM_SetVCSProject([In] [MarshalAs(UnmanagedType.Interface)] object argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

    TWorkspaceObjectId DM_ObjectKind();

    void DM_ParameterChangesClear();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_GetStringParameterValue([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);

    [return: MarshalAs(UnmanagedType.Interface)]
    IParameter DM_GetParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);

    void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

    void DM_DoCrossProbeBase();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsDDMObject();

    /// <summary>
    /// TRect is a value type returned by copy, and its field layout must line up with the native
    /// struct.
    /// </summary>
    rt_basic.TRect DM_BoundingRectangle();

    rt_basic.TRect DM_BoundingRectangle_Full();

    rt_basic.TRect DM_BoundingRectangle_Designator();

    [return: MarshalAs(UnmanagedType.Interface)]
    INet DM_OwnerNetLogical();

    [return: MarshalAs(UnmanagedType.Interface)]
    INet DM_OwnerNetPhysical();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ParentID();

    TPinElectrical DM_Electric();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_Id();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_NetName();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FlattenedNetName();

    /// <summary>
    /// The native side sets the out flag as a single byte along with the returned name. I1 keeps
    /// that byte size matched on the managed side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PrintableNetName([MarshalAs(UnmanagedType.I1)] out bool argShouldBeUsed);

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_NetNumber();

    TPinElectrical DM_Electrical();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ElectricalString();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SignalType();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_BusRange1();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_BusRange2();

    int DM_BusRangeValue1();

    int DM_BusRangeValue2();

    Rt_Util.TBusKind DM_BusKind();

    int DM_BusIndex();

    int DM_BusWidth();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_BusPrefix();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsAutoGenerated();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsBusMember();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsBusElement();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsBusSection();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_RangeDefinedByValue();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPart DM_Part();

    int DM_PartID();

    /// <summary>
    /// The result is a byte, so it holds only values 0 to 255.
    /// </summary>
    byte DM_DisplayMode();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinName();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinNumber();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullPinName();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsHidden();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_LogicalPartDesignator();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullLogicalPartDesignator();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PhysicalPartDesignator();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullPhysicalPartDesignator();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartUniqueId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ComponentUniqueId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartType();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_Footprint();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinNameNoPartId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullUniqueId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartSwapId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinSwapId();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISheetSymbol DM_SheetSymbol();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ParentSheetSymbolSheetName();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ParentSheetSymbolName();

    [return: MarshalAs(UnmanagedType.Interface)]
    INetItem DM_LinkObject();

    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsInferredFromHarness();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PairSwapId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartPinSwapId();

    int DM_OwnerPartID();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PortName();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_NetLabelText();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SheetName();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PowerText();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_CrossSheetText();

    int DM_PinPackageLength();

    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_UniqueIdName();

    /// <summary>
    /// A double crosses the boundary here, eight bytes wide, unlike the int and string results
    /// elsewhere.
    /// </summary>
    double DM_PinPropagationDelay();

    /// <summary>
    /// The pad name goes in as a one-way BSTR, and the answer returns as a single-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_MatchesPadName([In] [MarshalAs(UnmanagedType.BStr)] string argPadName);
}
