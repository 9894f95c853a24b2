/*
 * Declares a COM interface for one entry of a module, reached through
 * IDM_SystemDesignModule.DM_Entries. It repeats every member of IDM_SystemDesignObject and adds an
 * indexed list of IDM_SystemDesignPin items, read through DM_PinCount and DM_Pins. Its own Guid
 * lets a query on the same COM object tell an entry apart from a module or a connection.
 */
namespace RT_SystemDesign.ECO
{
    using System.Runtime.InteropServices;

    using System;
    using RT_Workspace;

    /// <summary>
    /// ComVisible exposes the interface to COM. The Guid has to match the implementer's interface
    /// ID, or the cast to this type fails at run time.
    /// </summary>
    [Guid("69C1A41E-BA84-4286-AE09-EB4B6B199A8E")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDM_SystemDesignModuleEntry : IDM_SystemDesignObject, IDMObject
    {
        /// <summary>
        /// The redeclared base members keep IDM_SystemDesignObject's order, so this interface's
        /// vtable lines up slot for slot with the base layout before the entry-only members. A
        /// change in the base order has to be copied here as well.
        /// </summary>
        new IntPtr DM_ObjectAdress();

        [return: MarshalAs(UnmanagedType.Interface)]
        new IParameter DM_Parameters(int argIndex);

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

        /// <summary>
        /// The result comes back as a bare COM interface pointer wrapped in object, so the caller
        /// must cast it to a concrete interface before using it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new object DM_GetVCSProject();

        /// <summary>
        /// [In] marshals the argument only into the callee, and MarshalAs Interface passes it as a
        /// COM interface pointer rather than a VARIANT.
        /// </summary>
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
        /// DM_PinCount and DM_Pins work as a pair: the count gives the range of argIndex values for
        /// DM_Pins. These two are the last vtable slots, after every redeclared base member.
        /// </summary>
        int DM_PinCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IDM_SystemDesignPin DM_Pins(int argIndex);
    }
}
