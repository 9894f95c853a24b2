/*
 * Declares the COM view of a text frame: the same general design-object block as ISubNet, in the
 * same slot order, ending with one extra method that returns the frame's text as a BSTR. The
 * interface derives from IUnknown only, so each call is bound by position and the member order
 * must match the native vtable.
 */
namespace RT_Workspace
{
  using rt_basic;
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The GUID is this interface's identity for QueryInterface; changing it makes the native object
  /// refuse the request.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("AEFCC2F8-9B83-400A-8F55-F1B2ED69C75B")]
  public interface ITextFrame : IDMObject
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

     /// <summary>
     /// TWorkspaceObjectId carries no MarshalAs attribute, so it uses the default marshalling for
     /// its type.
     /// </summary>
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
    /// Sits after the shared block, so every slot before it lines up with the same method in
    /// ISubNet.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
     string DM_Text();
  }
}
