/*
 * Declares the COM contract for a net class, a named group whose members are read back as strings.
 * Its first part repeats, in the same order, the DM_ run that INet also declares, because an
 * IUnknown-based interface's vtable is fixed by declaration order and inherited members are not
 * carried into it. Only the last three methods are specific to the class. Reordering, inserting or
 * removing any method shifts every later slot and makes calls land on the wrong native function.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Its own Guid, distinct from INet's, so QueryInterface tells the two contracts apart.
    /// </summary>
    [ComVisible(true)]
    [Guid("BD5B44E5-D1F6-47CD-B2AA-BB6725744937")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INetClass : IObjectClass, IDMObject
    {
        /// <summary>
        /// From here through DM_BoundingRectangle_Designator the slots must stay in step with
        /// INet's copy of the same run.
        /// </summary>
        IntPtr DM_ObjectAdress();

        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters([In] int argIndex);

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

        /// <summary>
        /// The marshaler does no lifetime management on these IntPtr handles.
        /// </summary>
        IntPtr DM_PCBObjectHandle();

        IntPtr DM_SCHObjectHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();

        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();

        void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] object argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsFormulaString([In][MarshalAs(UnmanagedType.BStr)] string argFormula);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculateParameterValue([In][MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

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
        /// TRect is returned by value and must match the native layout.
        /// </summary>
        rt_basic.TRect DM_BoundingRectangle();

        rt_basic.TRect DM_BoundingRectangle_Full();

        rt_basic.TRect DM_BoundingRectangle_Designator();

        /// <summary>
        /// Class-specific slots: DM_Name returns the class name as a BSTR, and DM_Members returns
        /// one member string per index, with DM_MemberCount giving how many indexes there are.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Name();

        int DM_MemberCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Members([In] int argIndex);
    }
}
