/*
 * Declares the COM interface for a component class object, called through a native IUnknown
 * vtable. The interface inherits IObjectClass and IDMObject, yet repeats the shared DM_ members,
 * because interop takes an IUnknown interface's vtable only from its own declarations, in order.
 * It ends with name and indexed member accessors. Any change to the order or count of these
 * declarations moves later calls onto different native slots.
 */
namespace RT_Workspace
{   
    using System;
    using System.Runtime.InteropServices;
    using rt_basic;
    
    /// <summary>
    /// The GUID is the IID that QueryInterface checks, so native objects are castable to
    /// IComponentClass only when they report this identity.
    /// </summary>
    [Guid("F6BDD6BA-6347-4649-983E-BF117B515DE5"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentClass : IObjectClass, IDMObject
    {
        /// <summary>
        /// The object address crosses as a bare IntPtr, with no managed ownership or lifetime
        /// tracking.
        /// </summary>
        IntPtr  DM_ObjectAdress();
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_Parameters([In] int argIndex);
        int DM_ParameterCount();
        /// <summary>
        /// I1 makes the boolean a one-byte value, so the native side must not return a four-byte
        /// BOOL here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// BStr strings are marshalled as COM BSTRs, converted to managed strings, and freed by the
        /// marshaller.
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
        /// The VCS project is exchanged as an untyped COM interface pointer, and the setter below
        /// takes the same type.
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
        /// TRect is returned by value, so its managed struct layout has to mirror the native
        /// rectangle.
        /// </summary>
        TRect DM_BoundingRectangle();
        TRect DM_BoundingRectangle_Full();
        TRect DM_BoundingRectangle_Designator();
        /// <summary>
        /// The name, the member count and the members are the only entries after the repeated base
        /// set. Each member is read by integer index as a BSTR string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Name();
        int DM_MemberCount();
        [return: MarshalAs(UnmanagedType.BStr)] string DM_Members([In] int argIndex);
    }
}
