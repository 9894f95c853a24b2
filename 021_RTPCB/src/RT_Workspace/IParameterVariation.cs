/*
 * Declares the COM contract for a parameter variation, an IDMObject. It carries the shared DM_
 * query members for parameters, location, descriptors, cross-probing, owner document, net and
 * sheet indices and bounding rectangles. After those come members that read and set a parameter
 * name and a varied value. DM_CalculatedValue is the one member that takes both a component and a
 * component variation, and it returns a string. Binding is by vtable order, so the sequence of
 * declarations must match the native interface exactly.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace RT_Workspace
{
    [ComVisible(true)]
    [GuidAttribute("0285BC72-E743-40D8-965F-556C8C3DC523")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParameterVariation : IDMObject
    {
        /// <summary>
        /// The new modifier hides the DM_ObjectAdress inherited from IDMObject. The vtable of an
        /// IUnknown-based interop interface holds only the members declared on it, so the member is
        /// redeclared here to take its slot. It returns a raw native pointer, and the marshaller
        /// does not manage its lifetime.
        /// </summary>
        new IntPtr DM_ObjectAdress();
        /// <summary>
        /// DM_Parameters and DM_ParameterCount pair for index-based enumeration of the object's
        /// parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters(int argIndex);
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
        IntPtr DM_PCBObjectHandle();
        IntPtr DM_SCHObjectHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();
        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();
        /// <summary>
        /// The VCS project travels as an untyped COM interface pointer, so no managed interface
        /// type is checked at the boundary.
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
        TRect DM_BoundingRectangle();
        TRect DM_BoundingRectangle_Full();
        TRect DM_BoundingRectangle_Designator();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ParameterName();
        /// <summary>
        /// Getter and setter pairs for the parameter name and the varied value follow, and each
        /// string is a BSTR in both directions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VariedValue();
        void DM_SetParameterName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void DM_SetVariedValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculatedValue([In, MarshalAs(UnmanagedType.Interface)] IComponent argComponent,
            [In, MarshalAs(UnmanagedType.Interface)] IComponentVariation argComponentVariation);

    }
}
