namespace RT_Workspace
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;

  /// <summary>
  /// COM interface for a project search path, bound through IUnknown with no IDispatch. The native
  /// side calls methods by vtable slot, so the order of the declarations below is the binary
  /// contract. Adding, removing or reordering any member breaks every existing caller. Keep the
  /// GUID fixed as long as the layout stays the same.
  /// </summary>
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7687F614-4DF1-44CB-859B-F4C3E88AFC46")]
  public interface ISearchPath : RT_Workspace.IDMObject
  {
    /// <summary>
    /// .NET interop does not place the slots of a base interface ahead of a derived IUnknown
    /// interface. Every IDMObject member is therefore declared again here, in the base's exact
    /// order, before the search-path-specific members. Deleting these as duplicates would shift
    /// every later slot.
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
    /// A return attribute binds to the next method declaration even with comment lines in between.
    /// This one applies to DM_ObjectKindString, so the result is freed and converted as a BSTR.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     To return "Search Path" string for List/Navigate windows Object Kind column
    string DM_ObjectKindString();
    /// <summary>
    /// Applies to DM_ObjectKindStringForCrossProbe, despite the comment lines in between.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    //
    // Summary:
    //     To return "Search Path" string for Cross Probe windows Object Kind column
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
    /// Applies to DM_FullCrossProbeString. Moving the method away from this attribute would change
    /// how the native string is released.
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
    //     Specifies this object as a Search Path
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
    /// I1 marshals the bool as a single byte. Without it, interop would use a four-byte Win32 BOOL
    /// and read the wrong width from the native return.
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
    //     Returns the relative Path to this ObjectSource ID
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_Path();
    //
    // Summary:
    //     Returns the absolute Path to this ObjectSource ID
    [return: MarshalAs(UnmanagedType.BStr)]
    string DM_AbsolutePath();
    //
    // Summary:
    //     True if Sub-Folders will also be taken into account
    [return: MarshalAs(UnmanagedType.I1)]
    bool DM_IncludeSubFolders();
    //
    // Summary:
    //     Returns the Project this Comp can be located in
    [return: MarshalAs(UnmanagedType.Interface)]
    IProject DM_Project();
  }
}
