/*
 * A COM-visible interface over one violation object. It reports what went wrong through an error
 * kind, an error level and a compilation stage, and where it happened through location, bounding
 * rectangles, owner document, sheet and net indexes. It also exposes parameters, cross-probe
 * strings and related objects. Because it is IUnknown-based, COM calls it through a vtable laid
 * out in declaration order, so inserting or reordering members breaks native callers.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_ClientServerInterface;

namespace RT_Workspace
{
    /// <summary>
    /// Summary description for IViolation.
    /// </summary>
    [ComVisible(true), Guid("C57DD0E6-D63C-44B2-A3AF-E3B9E7274A37"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IViolation: IDMObject
    {
        /// <summary>
        /// The pointer-sized value is returned with no marshaling, and this interface gives no rule
        /// for who owns what it points to.
        /// </summary>
        System.IntPtr	DM_ObjectAdress();

        /// <summary>
        /// A caller reads DM_ParameterCount first, then fetches each parameter by index through
        /// DM_Parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter   DM_Parameters(int argIndex);
        int          DM_ParameterCount();

        /// <summary>
        /// I1 marshals the bool as one byte instead of the default four-byte Win32 BOOL. Every bool
        /// in this interface uses it, and dropping it would make the two sides read different
        /// widths.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool         DM_IsInferredObject();

        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();

        /// <summary>
        /// Strings cross as BSTRs, which the COM allocator owns until the receiving side frees
        /// them.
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
        IDocument    DM_OwnerDocument();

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
        /// The PCB and schematic sides have separate raw handles, returned unmarshaled.
        /// DM_PcbHandle and DM_SchHandle give string forms of them.
        /// </summary>
        System.IntPtr DM_PCBObjectHandle();
        System.IntPtr DM_SCHObjectHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity  DM_VHDLEntity();

        /// <summary>
        /// Marshaling object as Interface passes a bare IUnknown pointer, so the getter and setter
        /// exchange an untyped COM object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();
        void DM_SetVCSProject([MarshalAs(UnmanagedType.Interface), In] object argValue);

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

        TErrorKind DM_ErrorKind();

        TErrorLevel DM_ErrorLevel();

        TCompilationStage DM_CompilationStage();

        /// <summary>
        /// Related objects are added one at a time, then read back through DM_RelatedObjectCount
        /// and the indexed DM_RelatedObjects.
        /// </summary>
        void DM_AddRelatedObject([MarshalAs(UnmanagedType.Interface)] IDMObject argnObject);

        int DM_RelatedObjectCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IDMObject DM_RelatedObjects(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DescriptorString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DetailString();

        TConnectionCode DM_ConnectionCode1();

        TConnectionCode DM_ConnectionCode2();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsSuppressed();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_AddToViolationManager();
    }
}
