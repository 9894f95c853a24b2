namespace RT_Workspace
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;

  /// <summary>
  /// COM contract for a hierarchical sheet symbol. The vtable order below is binding. Entries and
  /// child sheets are exposed as an index plus a count, so loops should run from 0 to count minus
  /// 1.
  /// </summary>
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("DC3EE51C-B4A8-4535-86BD-6EF38F7618FB")]
  public interface ISheetSymbol : RT_Workspace.IDMObject
  {
    /// <summary>
    /// Repeats the IDMObject members in the same order, because inherited members take no vtable
    /// slots in a .NET IUnknown interface. The symbol's own members follow
    /// DM_BoundingRectangle_Designator.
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
    /// Applies to DM_ObjectKindString, despite the comment lines in between.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     To return "Sheet Symbol" string for List/Navigate windows Object Kind column
    string DM_ObjectKindString();
    /// <summary>
    /// Applies to DM_ObjectKindStringForCrossProbe.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     To return "Sheet Symbol" string for Cross Probe windows Object Kind column
    string DM_ObjectKindStringForCrossProbe();
    //
    // Summary:
    //     Primary cross probing string
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PrimaryCrossProbeString();
    /// <summary>
    /// Applies to DM_SecondaryCrossProbeString.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     Secondary cross probing string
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
    //     Specifies this object as a Sheet Symbol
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
    void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
    //
    // Summary:
    //     Performs Cross Probing and Zooming of Selection
    void DM_DoCrossProbeBase();
    /// <summary>
    /// End of the shared block. DM_SheetEntries returns the base INetItem type, so a caller needing
    /// ISheetEntry members must query for that interface. DM_Replicate does not add the copy to the
    /// target document; the caller has to add it.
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
    //     The entry the sheet symbol contains.
    [return: MarshalAs(UnmanagedType.Interface)]
    INetItem DM_SheetEntries(int argIndex);
    //
    // Summary:
    //     The total number of sheet entries this sheet symbol has.
    int DM_SheetEntryCount();
    //
    // Summary:
    //     The sheet this sheet symbol connects to.
    [return: MarshalAs(UnmanagedType.Interface)]
    IDocument DM_ChildSheet(int argIndex);
    //
    // Summary:
    //     The total number of child sheets this sheet symbol has.
    int DM_ChildSheetCount();
    //
    // Summary:
    //     The file/document name of the sheet this sheet symbol connects to with drive path,
    //     unless it is in the same folder as this sheet symbol.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SheetSymbolFileName();
    //
    // Summary:
    //     The logical unique Id of this Sheet Symbol.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_LogicalDesignator();
    //
    // Summary:
    //     The Calculated unique Id of this Sheet Symbol, which is the Logical unique Id
    //     and the unique sequence number if there is more than one.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_CalculatedDesignator();
    //
    // Summary:
    //     The fully qualifying physical unique Id of this Sheet Symbol.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_PhysicalDesignator();
    //
    // Summary:
    //     The unique Id of this Sheet Symbol, typically matches the Logical Designator.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_UniqueId();
    //
    // Summary:
    //     The Design Item Id of this Sheet Symbol.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_DesignItemID();
    //
    // Summary:
    //     The source library name of this Sheet Symbol.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_SourceLibraryName();
    //
    // Summary:
    //     The GUID of the Vault the content gets released and versioned too, this is empty
    //     if the content doesn't get versioned or released.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_VaultGUID();
    //
    // Summary:
    //     The GUID of the Vault Item the content gets released and versioned too, this
    //     is empty if the content doesn't get versioned or released.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_ItemGUID();
    //
    // Summary:
    //     The GUID of the Vault Item Revision the content gets released and versioned too,
    //     this is empty if the content doesn't get versioned or released.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_RevisionGUID();
    //
    // Summary:
    //     Symbol type this is, normal, device or blank.
    int DM_SymbolType();
    //
    // Summary:
    //     Replicates the object into the new parent document, which the object is not
    //     added to.
    [return: MarshalAs(UnmanagedType.Interface)]
    ISheetSymbol DM_Replicate([In][MarshalAs(UnmanagedType.Interface)] IDMObject argDocument);
    //
    // Summary:
    //     The full document/file name of the sheet this sheet symbol connects to with
    //     the folder and linked content page name after the name, unless it is in the same
    //     folder as this child page.
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_RawSheetSymbolFileName();
  }
}
