/*
 * Describes the COM-visible surface of a design object wrapper, extending IDMObject with
 * DM_-prefixed queries for parameters, location, descriptor and cross-probe strings, the owning
 * document, net and sheet indices, native PCB and schematic handles, and bounding rectangles. A
 * few members act on the object, such as adding a parameter, clearing parameter changes or running
 * the base cross-probe. As with the other IUnknown-based interfaces here, callers bind by vtable
 * position, so members keep their declared order and additions go after the last one.
 */
namespace RT_Workspace
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A COM visible interface into the Workspace Explorer wrapper.
    /// </summary>
    /// <exclude/>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("3D2B0015-929E-4593-925F-4249FCAC61A9")]
    public interface IWrapper : IDMObject
        {
        /// <summary>
        /// Returns the address as an untyped IntPtr; nothing in this declaration tells managed code
        /// what it points to.
        /// </summary>
        IntPtr DM_ObjectAdress();
        /// <summary>
        /// Parameters can be read by index together with DM_ParameterCount. They can also be read
        /// by name through DM_GetParameterByName, or through DM_GetStringParameterValue, which
        /// returns the value as text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_Parameters(Int32 argIndex);
        Int32 DM_ParameterCount();
        [return: MarshalAs(UnmanagedType.I1)] Boolean DM_IsInferredObject();
        Int32 DM_LocationX();
        Int32 DM_LocationY();
        Int32 DM_GeneralField();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_LocationString();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_LongDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_ShortDescriptorString();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_ObjectKindString();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_ObjectKindStringForCrossProbe();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_PrimaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_SecondaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_FullCrossProbeString();
        Int32 DM_ImageIndex();
        [return: MarshalAs(UnmanagedType.Interface)] IDocument DM_OwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_OwnerDocumentName();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_OwnerDocumentFullPath();
        Int32 DM_CurrentSheetInstanceNumber();
        [return: MarshalAs(UnmanagedType.I1)] Boolean DM_ValidForNavigation();
        Int32 DM_NetIndex_Flat();
        Int32 DM_NetIndex_Sheet();
        Int32 DM_NetIndex_SubNet();
        Int32 DM_SheetIndex_Logical();
        Int32 DM_SheetIndex_Physical();
        /// <summary>
        /// The PCB and schematic handles come in two forms: IntPtr values here, and strings from
        /// DM_PcbHandle and DM_SchHandle.
        /// </summary>
        IntPtr DM_PCBObjectHandle();
        IntPtr DM_SCHObjectHandle();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_PcbHandle();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_SchHandle();
        [return: MarshalAs(UnmanagedType.Interface)] IVHDLEntity DM_VHDLEntity();
        /// <summary>
        /// The version-control project is typed as Object and marshalled as a plain interface
        /// pointer, so callers must cast it to the interface they expect. DM_SetVCSProject takes
        /// the same untyped value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] Object DM_GetVCSProject();
        void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] Object argValue);
        /// <summary>
        /// DM_IsFormulaString tests a string, and DM_CalculateParameterValue returns a parameter's
        /// computed value as a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] Boolean DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] String argFormula);
        [return: MarshalAs(UnmanagedType.BStr)] String DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
        TWorkspaceObjectId DM_ObjectKind();
        void DM_ParameterChangesClear();
        [return: MarshalAs(UnmanagedType.BStr)] String DM_GetStringParameterValue([In][MarshalAs(UnmanagedType.BStr)] String argParameterName);
        [return: MarshalAs(UnmanagedType.Interface)] IParameter DM_GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] String argParameterName);
        void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] String argName, [MarshalAs(UnmanagedType.BStr)] String argValue);
        void DM_DoCrossProbeBase();
        [return: MarshalAs(UnmanagedType.I1)] Boolean DM_IsDDMObject();
        rt_basic.TRect DM_BoundingRectangle();
        rt_basic.TRect DM_BoundingRectangle_Full();
        rt_basic.TRect DM_BoundingRectangle_Designator();
        void DoNotUse_DM_GroupedSchObjects_Count_0();
        void DoNotUse_DM_GroupedSchObject_1();
        };
}
