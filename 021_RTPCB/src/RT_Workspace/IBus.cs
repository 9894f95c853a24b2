/*
 * Declares the COM interface through which managed code reads a bus from the native design model:
 * its wires and sections, its name, range and width, and the shared design-object queries. Because
 * the interface is IUnknown-based, the runtime maps each call to a vtable slot purely by
 * declaration order. The inherited design-object members are therefore redeclared here, ahead of
 * the bus-specific ones. Reordering, inserting or removing any member shifts every later slot, so
 * calls would reach the wrong native method.
 */
using System;

using System.Runtime.InteropServices;
namespace RT_Workspace
{
    /// <summary>
    /// An IBus Object typically represents a connection of wires in a schematic.
    /// It provides access to the underlying Wires/Sections of the connection,
    /// as well as the bus name, range, width and the standard design object properties.
    /// </summary>
    [Guid("A0BC0F27-A3F7-4E06-A20C-7E6250970C6D")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBus : IDMObject
    {
        /// <summary>
        /// .NET does not carry base interface members into a derived IUnknown vtable, so these
        /// design-object queries are listed again here; new marks the ones that hide a same-named
        /// member of IDMObject.
        /// </summary>
        new IntPtr DM_ObjectAdress();
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters(int argIndex);
        int DM_ParameterCount();
        /// <summary>
        /// I1 marshals the result as a one-byte boolean; without it the marshaler would read a
        /// four-byte Win32 BOOL from the native return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// BStr results are allocated on the native side, and the marshaler frees each one after
        /// copying it into a managed string.
        /// </summary>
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
        /// The project travels as an untyped COM interface in both the getter and the setter, so
        /// callers must cast or query it to a concrete type themselves.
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

        /// <summary>
        /// Each rectangle comes back as a TRect struct by value, so the managed layout of that
        /// struct must match the native record field for field.
        /// </summary>
        rt_basic.TRect DM_BoundingRectangle();
        rt_basic.TRect DM_BoundingRectangle_Full();
        rt_basic.TRect DM_BoundingRectangle_Designator();
        [return: MarshalAs(UnmanagedType.Interface)]
        INet DM_Wires(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        INet DM_Sections(int argIndex);
        /// <summary>
        /// Here new hides a same-named base member, yet the redeclaration still occupies this
        /// position in the bus vtable and must stay between DM_Sections and DM_SectionCount.
        /// </summary>
        new int DM_WireCount();
        int DM_SectionCount();
        TNetScope DM_Scope();
        TPinElectrical DM_Electric();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SignalType();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullBusName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BusName();
        /// <summary>
        /// Each range end is offered as text here and as an integer in DM_BusRangeValue1 and
        /// DM_BusRangeValue2 below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BusRange1();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_BusRange2();
        int DM_BusRangeValue1();
        int DM_BusRangeValue2();
        Rt_Util.TBusKind DM_BusKind();
        int DM_BusWidth();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_RangeDefinedByValue();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsLocal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_HasItemOnDocument([MarshalAs(UnmanagedType.Interface)] IDocument argDocument);
    }
}
