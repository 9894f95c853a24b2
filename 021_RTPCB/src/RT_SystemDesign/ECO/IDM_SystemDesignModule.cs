/*
 * Declares a COM interface for a module object that carries every member of IDM_SystemDesignObject
 * plus a title, two file names, a source string and an indexed list of IDM_SystemDesignModuleEntry
 * items. A caller walks the module through DM_EntryCount and DM_Entries, then walks each entry's
 * pins through IDM_SystemDesignModuleEntry in the same way. Each call goes straight through the
 * COM pointer to the object that implements it, so nothing is cached on the managed side.
 */
namespace RT_SystemDesign.ECO
{
    using System.Runtime.InteropServices;

    using System;
    using RT_Workspace;

    /// <summary>
    /// The Guid is the interface ID used when a COM object is cast to this type.
    /// InterfaceIsIUnknown gives the vtable only the three IUnknown slots ahead of the members
    /// declared here, with no IDispatch slots.
    /// </summary>
    [ComVisible(true)]
    [Guid("97136DF5-43E8-41D1-BDCB-AB20E3B21875")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDM_SystemDesignModule : IDM_SystemDesignObject, IDMObject
    {
        /// <summary>
        /// Each inherited member is declared again with new, in the base interface's order, because
        /// the CLR builds a COM interface's vtable only from that interface's own declarations.
        /// Dropping or reordering any of these shifts the slot of every later method, including the
        /// module-only ones at the end.
        /// </summary>
        new IntPtr DM_ObjectAdress();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IParameter DM_Parameters(int argIndex);

        new int DM_ParameterCount();

        /// <summary>
        /// UnmanagedType.I1 reads the result as a one-byte boolean instead of the default four-byte
        /// Win32 BOOL, so the width has to match what the implementer writes.
        /// </summary>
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
        new IDocument DM_OwnerDocument();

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
        new IVHDLEntity DM_VHDLEntity();

        [return: MarshalAs(UnmanagedType.Interface)]
        new object DM_GetVCSProject();

        new void DM_SetVCSProject([In] [MarshalAs(UnmanagedType.Interface)] object argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

        new TWorkspaceObjectId DM_ObjectKind();

        new void DM_ParameterChangesClear();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_GetStringParameterValue([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);

        [return: MarshalAs(UnmanagedType.Interface)]
        new IParameter DM_GetParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argParameterName);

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
        /// Members from here on belong to this interface alone and take the vtable slots that
        /// follow the redeclared base members, so new members belong after DM_Source.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Title();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SourceProjectFileName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BoardFileName();

        /// <summary>
        /// Read this together with DM_Entries: the count gives the range of argIndex values a
        /// caller passes when walking the module's entries.
        /// </summary>
        int DM_EntryCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IDM_SystemDesignModuleEntry DM_Entries(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Source();
    }
}
