/*
 * Declares the COM interface for a channel class object, which managed code calls through a native
 * IUnknown vtable rather than through IDispatch. The interface inherits IObjectClass and IDMObject
 * but declares the shared DM_ members again. Interop builds an IUnknown interface's vtable only
 * from the members declared on that interface, in declaration order. So this list, from
 * DM_ObjectAdress through DM_Members, sets which native slot each call reaches. Inserting,
 * removing or reordering a member shifts every later slot.
 */
namespace RT_Workspace
{   
    using System;
    using System.Runtime.InteropServices;
    using rt_basic;
    
    /// <summary>
    /// The GUID is the interface identity passed to QueryInterface, so a native object that does
    /// not report this IID cannot be cast to IChannelClass. InterfaceIsIUnknown makes the
    /// marshaller call methods by vtable position.
    /// </summary>
    [Guid("32F24EF4-6B13-48B2-808E-57BE9177A34D"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChannelClass : IObjectClass, IDMObject
    {
        /// <summary>
        /// The address comes back as a bare IntPtr, so nothing on the managed side tracks the
        /// lifetime of what it points to.
        /// </summary>
        IntPtr  DM_ObjectAdress();
        /// <summary>
        /// The result is marshalled as a COM interface pointer and wrapped in a runtime callable
        /// wrapper. The index is passed by value, with [In] marking it as copy-in only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_Parameters([In] int argIndex);
        int DM_ParameterCount();
        /// <summary>
        /// I1 marshals the result as a single byte rather than a four-byte Win32 BOOL, so the
        /// native method must return exactly one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// BStr strings cross as COM BSTRs, which the marshaller turns into managed strings and
        /// frees after the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string DM_LocationString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_LongDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ShortDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ObjectKindString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_ObjectKindStringForCrossProbe();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PrimaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SecondaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_FullCrossProbeString();
        int DM_ImageIndex();
        [return: MarshalAs(UnmanagedType.Interface)] IDocument DM_OwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_OwnerDocumentName();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_OwnerDocumentFullPath();
        int DM_CurrentSheetInstanceNumber();
        [return: MarshalAs(UnmanagedType.I1)] bool DM_ValidForNavigation();
        int DM_NetIndex_Flat();
        int DM_NetIndex_Sheet();
        int DM_NetIndex_SubNet();
        int DM_SheetIndex_Logical();
        int DM_SheetIndex_Physical();
        IntPtr  DM_PCBObjectHandle();
        IntPtr  DM_SCHObjectHandle();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_PcbHandle();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_SchHandle();
        [return: MarshalAs(UnmanagedType.Interface)] IVHDLEntity DM_VHDLEntity();
        /// <summary>
        /// The project comes back as an untyped COM interface, and the matching setter below takes
        /// the same untyped object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]  object DM_GetVCSProject();
        void DM_SetVCSProject([MarshalAs(UnmanagedType.Interface), In] object argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);
        [return: MarshalAs(UnmanagedType.BStr)] string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
        TWorkspaceObjectId DM_ObjectKind();
        void DM_ParameterChangesClear();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_GetStringParameterValue([MarshalAs(UnmanagedType.BStr), In] string argParameterName);
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_GetParameterByName([MarshalAs(UnmanagedType.BStr), In] string argParameterName);
        void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        void DM_DoCrossProbeBase();
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsDDMObject();
        /// <summary>
        /// TRect is returned by value as a struct, so its managed field layout must match the
        /// native rectangle record.
        /// </summary>
        TRect DM_BoundingRectangle();
        TRect DM_BoundingRectangle_Full();
        TRect DM_BoundingRectangle_Designator();
        /// <summary>
        /// DM_Name, DM_MemberCount and DM_Members are the only members after the repeated base set.
        /// Members are read one at a time by integer index and returned as BSTR strings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Name();
        int DM_MemberCount();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Members([In] int argIndex);
    }
}
