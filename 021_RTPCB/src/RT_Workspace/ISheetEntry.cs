namespace RT_Workspace
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;

  /// <summary>
  /// COM contract for a sheet entry. It carries both net-item and design-object members, and slot
  /// order is the binary contract. Members are appended after the shared design-object block.
  /// Inserting anywhere above the end renumbers every later slot.
  /// </summary>
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C9D10E7-B73D-42C4-9F45-0B1E771CC15B")]
  public interface ISheetEntry : INetItem, IDMObject
  {
    /// <summary>
    /// The shared design-object members are repeated here because COM interop does not lay out
    /// slots inherited from a base IUnknown interface. This block must match IDMObject exactly, in
    /// count and in order. The returned address is a raw native pointer; the caller does not own
    /// it.
    /// </summary>
    IntPtr DM_ObjectAdress();
    //
    // Summary:
    //     To specify which parameter to retrieve from embedded parameter list
    [return: MarshalAs(UnmanagedType.Interface)]
    IParameter DM_Parameters(int argIndex);
    //
    // Summary:
    //     To specify number of parameters embedded on this object
    int DM_ParameterCount();
    //
    // Summary:
    //     List item was created by PCB or SCH and not yet saved to the project
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsInferredObject();
    //
    // Summary:
    //     Location X of Design Item
    int DM_LocationX();
    //
    // Summary:
    //     Location Y of Design Item
    int DM_LocationY();
    //
    // Summary:
    //     General Field of Design Item (For PCB: Layer ID/SCH: ObjectID)
    int DM_GeneralField();
    //
    // Summary:
    //     For SCH Objects, location of the object and owner sheet name
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_LocationString();
    //
    // Summary:
    //     For SCH Objects, Object details for error navigation, also contain sheet name
    //     and location
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_LongDescriptorString();
    //
    // Summary:
    //     For SCH Objects, Object details for error navigation
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ShortDescriptorString();
    /// <summary>
    /// This return attribute still applies to DM_ObjectKindString below the comment lines.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     To return "Sheet Entry" string for List/Navigate windows Object Kind column
    string DM_ObjectKindString();
    /// <summary>
    /// Applies to DM_ObjectKindStringForCrossProbe.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     To return "Sheet Entry" string for Cross Probe windows Object Kind column
    string DM_ObjectKindStringForCrossProbe();
    //
    // Summary:
    //     Primary cross probing string
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PrimaryCrossProbeString();
    //
    // Summary:
    //     Secondary cross probing string
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SecondaryCrossProbeString();
    /// <summary>
    /// Applies to DM_FullCrossProbeString.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Combination of primary and secondary cross probing string
    string DM_FullCrossProbeString();
    //
    // Summary:
    //     Image index for List/Navigate/Cross Probe windows Object Column
    int DM_ImageIndex();
    //
    // Summary:
    //     Owner Document (Project)
    [return: MarshalAs(UnmanagedType.Interface)]
    IDocument DM_OwnerDocument();
    //
    // Summary:
    //     Owner Document (Project) Name
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_OwnerDocumentName();
    //
    // Summary:
    //     Owner Document (Project) Full Path
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_OwnerDocumentFullPath();
    //
    // Summary:
    //     Sheet instance number of current Sheet
    int DM_CurrentSheetInstanceNumber();
    //
    // Summary:
    //     Specifies whether this item can be selected for navigation purposes using Crisscross
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_ValidForNavigation();
    //
    // Summary:
    //     Net Index in Flatten NetList
    int DM_NetIndex_Flat();
    //
    // Summary:
    //     Net Index in Sheet NetList
    int DM_NetIndex_Sheet();
    //
    // Summary:
    //     Net Index in Sub NetList
    int DM_NetIndex_SubNet();
    //
    // Summary:
    //     Logical Index of Sheet in Hirarchical
    int DM_SheetIndex_Logical();
    //
    // Summary:
    //     Physical Index of Sheet in Hirarchical
    int DM_SheetIndex_Physical();
    //
    // Summary:
    //     Document Pointer for PCB Objects Mapping
    IntPtr DM_PCBObjectHandle();
    //
    // Summary:
    //     Document Pointer for SCH Objects Mapping
    IntPtr DM_SCHObjectHandle();
    //
    // Summary:
    //     To return PCB mapping text in case these objects cannot be mapped in PCB. Ex:
    //     Hiterical Path for Component Souce/Path for PCB Objects in Libraries
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PcbHandle();
    //
    // Summary:
    //     To return Sch mapping text in case these objects cannot be mapped in Sch Ex: PCB
    //     Only Objects
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SchHandle();
    //
    // Summary:
    //     To return VHDLEntity Object Interface for VHDLEntities Only
    [return: MarshalAs(UnmanagedType.Interface)]
    IVHDLEntity DM_VHDLEntity();
    //
    // Summary:
    //     Returns the vault defined by the user for this project
    [return: MarshalAs(UnmanagedType.Interface)]
    object DM_GetVCSProject();
    //
    // Summary:
    //     Sets the vault we are connecting to, needs to be done before before reading parts,
    //     or anything else.
    void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] object argValue);
    //
    // Summary:
    //     The function takes string and returns true if the string is a formula.
    //
    // Parameters:
    //   argFormula:
    //     Interface to which formula to test.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);
    //
    // Summary:
    //     Calculates a string parameter if it is a formula.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
    //
    // Summary:
    //     Specifies this object as a Sheet Entry
    TWorkspaceObjectId DM_ObjectKind();
    //
    // Summary:
    //     Clears parameter changes in Parameters Collection
    void DM_ParameterChangesClear();
    //
    // Summary:
    //     Returns String Parameter Value eg: PCB/Schematic Value
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_GetStringParameterValue([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);
    //
    // Summary:
    //     Returns Parameter Interface Matching Name
    [return: MarshalAs(UnmanagedType.Interface)]
    IParameter DM_GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);
    //
    // Summary:
    //     Adds a parameter with the given name and value
    void DM_AddParameterBase(
      [MarshalAs(UnmanagedType.BStr)] string argName, 
      [MarshalAs(UnmanagedType.BStr)] string argValue);
    //
    // Summary:
    //     Performs Cross Probing and Zooming of Selection
    void DM_DoCrossProbeBase();
    /// <summary>
    /// Last member of the shared design-object block. The sheet-entry-specific slots start after
    /// the bounding rectangle methods below, and new members belong only at the very end.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsDDMObject();
    //
    // Summary:
    //     Bounding Box Designator Only
    rt_basic.TRect DM_BoundingRectangle();
    //
    // Summary:
    //     Bounding Box of Designator (Name) and Object
    rt_basic.TRect DM_BoundingRectangle_Full();
    //
    // Summary:
    //     Bounding Box Designator Only
    rt_basic.TRect DM_BoundingRectangle_Designator();
    //
    // Summary:
    //     The Net where this sheet entry is on the parent sheet symbol.
    [return: MarshalAs(UnmanagedType.Interface)]
    INet DM_OwnerNetLogical();
    //
    // Summary:
    //     The Net where this sheet entry is on the parent sheet symbol.
    [return: MarshalAs(UnmanagedType.Interface)]
    INet DM_OwnerNetPhysical();
    //
    // Summary:
    //     This is the unique ID of the sheet symbol that contains the port.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ParentID();
    //
    // Summary:
    //     Electric type
    TPinElectrical DM_Electric();
    //
    // Summary:
    //     Pin or port unique ID.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_Id();
    //
    // Summary:
    //     Net name of connected net label, port, sheet entry, pin or power port,
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_NetName();
    //
    // Summary:
    //     Full hierarchical net name.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FlattenedNetName();
    //
    // Summary:
    //     Returns the printable net name based on which part of the net it is connected
    //     to.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PrintableNetName([MarshalAs(UnmanagedType.I1), Out] out bool argShouldBeUsed);

    /// <summary>
    /// Binds to DM_NetNumber. The net number is returned as a BSTR string, not an int.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Net number.
    string DM_NetNumber();
    //
    // Summary:
    //     Electrical type
    TPinElectrical DM_Electrical();
    //
    // Summary:
    //     String of the electrical type.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ElectricalString();
    //
    // Summary:
    //     Net Type
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SignalType();
    /// <summary>
    /// Applies to DM_BusRange1. This is the range text, while DM_BusRangeValue1 below gives the
    /// integer form.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Bus range 1.
    string DM_BusRange1();
    /// <summary>
    /// Applies to DM_BusRange2. Its integer form is DM_BusRangeValue2.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Bus range 2.
    string DM_BusRange2();
    //
    // Summary:
    //     First bus range integer value.
    int DM_BusRangeValue1();
    //
    // Summary:
    //     Second bus range integer value.
    int DM_BusRangeValue2();
    //
    // Summary:
    //     Type of bus, ex: Normal bus, auto bus element, auto bus section.
    Rt_Util.TBusKind DM_BusKind();
    //
    // Summary:
    //     Bus index for bus elements or sections.
    int DM_BusIndex();
    //
    // Summary:
    //     Bus width of the bus
    int DM_BusWidth();
    //
    // Summary:
    //     Bus Prefix for bus elements or sections.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_BusPrefix();
    //
    // Summary:
    //     Autogenerated indicating that the signal type must be determined from target.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsAutoGenerated();
    //
    // Summary:
    //     Checks if the net is a bus or belongs to a bus.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsBusMember();
    //
    // Summary:
    //     Checks if the net belongs to a bus.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsBusElement();
    //
    // Summary:
    //     Checks if the net is a bus.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsBusSection();
    //
    // Summary:
    //     If true, the port range string is defined by value, and should be changed when
    //     connecting/disconnecting from a connected object.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_RangeDefinedByValue();
    //
    // Summary:
    //     The Design item logical part this pin belongs to.
    [return: MarshalAs(UnmanagedType.Interface)]
    IPart DM_Part();
    //
    // Summary:
    //     The unique ID for the part in the source component.
    int DM_PartID();
    //
    // Summary:
    //     The pin alternate display mode.
    byte DM_DisplayMode();
    /// <summary>
    /// Applies to DM_PinName, the display name. DM_PinNameNoPartId and DM_FullPinName give the
    /// other forms.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     The Display Pin Name of the pin
    string DM_PinName();
    //
    // Summary:
    //     The pin number.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinNumber();
    /// <summary>
    /// Applies to DM_FullPinName.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Full pin name as displayed in the Properties panel. eg. Pin1(A0)
    string DM_FullPinName();
    /// <summary>
    /// Applies to DM_IsHidden. I1 means a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    //
    // Summary:
    //     True if the pin is hidden.
    bool DM_IsHidden();
    //
    // Summary:
    //     Logical designator of the Design item logical part this pin belongs to.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_LogicalPartDesignator();
    //
    // Summary:
    //     Full logical designator of the Design item logical part this pin belongs to, including
    //     any references to parent components
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullLogicalPartDesignator();
    //
    // Summary:
    //     The Design item physical part this pin belongs toSource component physical designator
    //     this pin belongs to.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PhysicalPartDesignator();
    //
    // Summary:
    //     Full physical designator of the Source component physical designator this pin
    //     belongs toFull physical designator of the Source component physical designator
    //     this pin belongs to.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullPhysicalPartDesignator();
    //
    // Summary:
    //     Part unique Id of this item.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartUniqueId();
    //
    // Summary:
    //     Component unique Id of this item.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ComponentUniqueId();
    /// <summary>
    /// Applies to DM_PartType.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Source component type/part type of this pin.
    string DM_PartType();
    /// <summary>
    /// Applies to DM_Footprint.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Source component footprint/pcb library package of this pin.
    string DM_Footprint();
    //
    // Summary:
    //     Pin name without the part designator ID.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinNameNoPartId();
    //
    // Summary:
    //     Full unique Id of this item including the part unique Id.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_FullUniqueId();
    //
    // Summary:
    //     Full unique Id of this item including the part swap Id.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartSwapId();
    //
    // Summary:
    //     Full unique Id of this item including the part swap sub-Id.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PinSwapId();
    //
    // Summary:
    //     The Description owner that contains this pin.
    [return: MarshalAs(UnmanagedType.Interface)]
    ISheetSymbol DM_SheetSymbol();
    /// <summary>
    /// Applies to DM_ParentSheetSymbolSheetName.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     The name of the sheet
    string DM_ParentSheetSymbolSheetName();
    //
    // Summary:
    //     The name of the content page
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ParentSheetSymbolName();
    //
    // Summary:
    //     The net label this net is connected to.
    [return: MarshalAs(UnmanagedType.Interface)]
    INetItem DM_LinkObject();
    //
    // Summary:
    //     True if this item was inferred from a harness.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IsInferredFromHarness();
    //
    // Summary:
    //     Full unique Id of this item including the part swap Id and swap pair sub-Id.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PairSwapId();
    //
    // Summary:
    //     Full unique Id of this item including the part swap Id and part swap sub-Id.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PartPinSwapId();
    //
    // Summary:
    //     The design item owner part id for this item.
    int DM_OwnerPartID();
    //
    // Summary:
    //     The port name for this sheet entry.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PortName();
    //
    // Summary:
    //     The text displayed on the net label.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_NetLabelText();
    //
    // Summary:
    //     The name of the sheet the net label sheet belongs to.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SheetName();
    //
    // Summary:
    //     The power port text.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PowerText();
    //
    // Summary:
    //     The Cross-sheet text.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_CrossSheetText();
    //
    // Summary:
    //     The Master IC Package length of this section, in coord
    int DM_PinPackageLength();
    //
    // Summary:
    //     This is only filled when the user has defined no net parameter for this pin.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_UniqueIdName();
    //
    // Summary:
    //     PinPackageLength/NaturalPinPinLength from the source Component pin.
    double DM_PinPropagationDelay();
    //
    // Summary:
    //     True if the given pad name matches the pad defined for this pin in the
    //     corresponding .pcblib.
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_MatchesPadName([In][MarshalAs(UnmanagedType.BStr)] string argPadName);
  }
}
