/*
 * Declares the COM view of a sub-net object: general design-object queries shared with ITextFrame,
 * then indexed access to its lines, signal links, signals and signal nodes, and finally its net.
 * The interface is IUnknown-based, so callers bind by vtable slot and the declaration order is the
 * binary contract with the native side. Strings travel as BSTRs, booleans as single bytes and
 * object results as COM interface pointers.
 */
namespace RT_Workspace
{
  using rt_basic;
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// With no dispatch table, a method's position, not its name, decides which native function runs;
  /// inserting or reordering members shifts every later call.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("EB4824E1-C9E0-4E9C-B85D-5FBF88E35C2F")]
  public interface ISubNet : IDMObject
  {
    /// <summary>
    /// Returns a raw native address that neither the garbage collector nor COM reference counting
    /// tracks.
    /// </summary>
    IntPtr DM_ObjectAdress();

    [return: MarshalAs(UnmanagedType.Interface)]
     IParameter DM_Parameters(int argIndex);

    int DM_ParameterCount();

    [return: MarshalAs(UnmanagedType.I1)]
     bool DM_IsInferredObject();

    int DM_LocationX();

    int DM_LocationY();

    int DM_GeneralField();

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

    IntPtr DM_PCBObjectHandle();

    IntPtr DM_SCHObjectHandle();

    [return: MarshalAs(UnmanagedType.BStr)]
     string DM_PcbHandle();

    [return: MarshalAs(UnmanagedType.BStr)]
     string DM_SchHandle();

    [return: MarshalAs(UnmanagedType.Interface)]
     IVHDLEntity DM_VHDLEntity();

    /// <summary>
    /// Typed only as object, so callers must cast or query for the interface they need;
    /// DM_SetVCSProject takes the same untyped value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
     object DM_GetVCSProject();

    void DM_SetVCSProject([In, MarshalAs(UnmanagedType.Interface)] object argValue);

    [return: MarshalAs(UnmanagedType.I1)]
     bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

    [return: MarshalAs(UnmanagedType.BStr)]
     string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

     TWorkspaceObjectId DM_ObjectKind();
    void DM_ParameterChangesClear();

    [return: MarshalAs(UnmanagedType.BStr)]
     string DM_GetStringParameterValue([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);

    [return: MarshalAs(UnmanagedType.Interface)]
     IParameter DM_GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);

    void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

    void DM_DoCrossProbeBase();

    [return: MarshalAs(UnmanagedType.I1)]
     bool DM_IsDDMObject();

    TRect DM_BoundingRectangle();

    TRect DM_BoundingRectangle_Full();

    TRect DM_BoundingRectangle_Designator();

    /// <summary>
    /// Each indexed accessor from here to DM_CrossSheetNodes pairs with a count method declared
    /// later in the same order, for example DM_PinNodes with DM_PinNodeCount.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
     ILine DM_Lines(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalLink DM_SignalLinks(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignal DM_Signals(int argIndex);

    /// <summary>
    /// Seven accessors return ISignalNode; they differ only in which collection and matching count
    /// they read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_Nodes(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_PinNodes(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_PowerObjectNodes(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_PortNodes(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_NetLabelNodes(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_SheetEntryNodes(int argIndex);

    [return: MarshalAs(UnmanagedType.Interface)]
     ISignalNode DM_CrossSheetNodes(int argIndex);

    int DM_LineCount();

    int DM_SignalLinkCount();

    int DM_SignalCount();

    int DM_NodeCount();

    int DM_PinNodeCount();

    int DM_PowerObjectNodeCount();

    int DM_PortNodeCount();

    int DM_NetLabelNodeCount();

    int DM_SheetEntryNodeCount();

    int DM_CrossSheetNodeCount();

    /// <summary>
    /// Declared after all the count methods, so it occupies the last slot of the interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
     INet DM_Net();
  }
}
