/*
 * Declares a COM interface for a connection object that repeats every member of
 * IDM_SystemDesignObject and adds one member, DM_ConnectionType. The redeclared members keep the
 * base order so that DM_ConnectionType lands in the vtable slot straight after DM_Designator.
 * Types from RT_Workspace are written with their full names here, because the file imports only
 * the interop and System namespaces.
 */
namespace RT_SystemDesign.ECO
{
    using System.Runtime.InteropServices;

    using System;

    /// <summary>
    /// The Guid identifies this interface to COM and is separate from the module and entry IDs, so
    /// a query on one COM object can tell these kinds apart.
    /// </summary>
    [Guid("5BBFD2EF-8FDA-4FA2-9265-2E8DD93F5F08")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDM_SystemDesignConnection : IDM_SystemDesignObject, RT_Workspace.IDMObject
    {
        /// <summary>
        /// This and each following redeclaration must stay in IDM_SystemDesignObject's order.
        /// Moving one moves every later slot, and DM_ConnectionType would then call the wrong
        /// native method.
        /// </summary>
        new IntPtr DM_ObjectAdress();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_Workspace.IParameter DM_Parameters(int argIndex);

        new int DM_ParameterCount();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsInferredObject();

        new int DM_LocationX();

        new int DM_LocationY();

        new int DM_GeneralField();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_LocationString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_LongDescriptorString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_ShortDescriptorString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_ObjectKindString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_ObjectKindStringForCrossProbe();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_PrimaryCrossProbeString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_SecondaryCrossProbeString();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_FullCrossProbeString();

        new int DM_ImageIndex();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_Workspace.IDocument DM_OwnerDocument();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_OwnerDocumentName();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_OwnerDocumentFullPath();

        new int DM_CurrentSheetInstanceNumber();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_ValidForNavigation();

        new int DM_NetIndex_Flat();

        new int DM_NetIndex_Sheet();

        new int DM_NetIndex_SubNet();

        new int DM_SheetIndex_Logical();

        new int DM_SheetIndex_Physical();

        new IntPtr DM_PCBObjectHandle();

        new IntPtr DM_SCHObjectHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_PcbHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_SchHandle();

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_Workspace.IVHDLEntity DM_VHDLEntity();

        [return: MarshalAs(UnmanagedType.Interface)]
        new object DM_GetVCSProject();

        new void DM_SetVCSProject([In] [MarshalAs(UnmanagedType.Interface)] object argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

        /// <summary>
        /// The parameter goes across as a COM interface pointer and the computed value comes back
        /// as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IParameter argParameter);

        new RT_Workspace.TWorkspaceObjectId DM_ObjectKind();

        new void DM_ParameterChangesClear();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_GetStringParameterValue([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);

        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_Workspace.IParameter DM_GetParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);

        new void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

        new void DM_DoCrossProbeBase();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsDDMObject();

        new rt_basic.TRect DM_BoundingRectangle();

        new rt_basic.TRect DM_BoundingRectangle_Full();

        new rt_basic.TRect DM_BoundingRectangle_Designator();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_Designator();

        /// <summary>
        /// DM_ConnectionType returns a TSdConnectionType by value with no MarshalAs attribute, so
        /// the default marshaling for that type has to match the native return value. It is the
        /// only slot added past the base layout.
        /// </summary>
        TSdConnectionType DM_ConnectionType();
    }
}
