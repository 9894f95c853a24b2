/*
 * Declares an IUnknown-based COM interface that managed code uses to reach an object living on the
 * native side. For an interface of this kind the runtime builds the vtable only from the members
 * declared here, in declaration order, and does not include the members of IDMObject. That is why
 * the object-level queries are written out here, ending with DM_Name, and native callers depend on
 * that slot order.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// QueryInterface asks for this Guid. Changing it, or inserting, removing or reordering any
    /// member below, breaks binary compatibility with the other side.
    /// </summary>
    [Guid("CF63BEA9-436A-47C6-8227-1E9A7E69808E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IVHDLEntity : RT_Workspace.IDMObject
    {
        /// <summary>
        /// IntPtr results are raw native pointers that the marshaler neither wraps nor releases, so
        /// their lifetime is managed on the native side.
        /// </summary>
        IntPtr DM_ObjectAdress();

        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters(int argIndex);

        int DM_ParameterCount();

        /// <summary>
        /// UnmanagedType.I1 marshals the result as a one-byte boolean. Without it, the default
        /// four-byte BOOL marshaling would misread the native return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredObject();

        int DM_LocationX();

        int DM_LocationY();

        int DM_GeneralField();

        /// <summary>
        /// Each BStr result arrives as a native BSTR, which the marshaler converts to a managed
        /// string and then frees.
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

        IntPtr DM_PCBObjectHandle();

        IntPtr DM_SCHObjectHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();

        /// <summary>
        /// The result is typed only as object, so the caller casts the wrapper to the interface it
        /// needs. DM_SetVCSProject likewise accepts any COM object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();

        void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] object argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

        TWorkspaceObjectId DM_ObjectKind();

        void DM_ParameterChangesClear();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetStringParameterValue([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

        void DM_DoCrossProbeBase();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDDMObject();

        rt_basic.TRect DM_BoundingRectangle();

        rt_basic.TRect DM_BoundingRectangle_Full();

        rt_basic.TRect DM_BoundingRectangle_Designator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Name();
    }
}
