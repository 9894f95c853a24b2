/*
 * Describes a differential pair to COM clients. The full IDMObject member list is repeated first
 * so the vtable matches the base, followed by a name, an indexed list of member strings, and the
 * positive and negative nets. Results are marshalled as BSTRs, one-byte bools or interface
 * pointers, so managed callers see ordinary strings, bools and interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace {
    /// <summary>
    /// The IID below fixes this exact slot order, and clients compiled against it index methods by
    /// position, so any reordering must come with a new Guid.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("845272C4-A72E-40C7-83E0-85173688F568")]
    public interface IDifferentialPair : IObjectClass, IDMObject {
        
        new System.IntPtr DM_ObjectAdress();
        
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
        
        new System.IntPtr DM_PCBObjectHandle();
        
        new System.IntPtr DM_SCHObjectHandle();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_PcbHandle();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_SchHandle();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new IVHDLEntity DM_VHDLEntity();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new object DM_GetVCSProject();
        
        /// <summary>
        /// The argument is typed as object and marshalled as a plain interface pointer, so any COM
        /// object can be passed. In marks it as travelling only toward the callee.
        /// </summary>
        new void DM_SetVCSProject([In, MarshalAs(UnmanagedType.Interface)] object argValue);
        
        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
        
        new TWorkspaceObjectId DM_ObjectKind();
        
        new void DM_ParameterChangesClear();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        new string DM_GetStringParameterValue([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new IParameter DM_GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);
        
        new void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        
        new void DM_DoCrossProbeBase();
        
        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsDDMObject();
        
        new rt_basic.TRect DM_BoundingRectangle();
        
        new rt_basic.TRect DM_BoundingRectangle_Full();
        
        new rt_basic.TRect DM_BoundingRectangle_Designator();
        
        /// <summary>
        /// The pair's own members start here, after the last redeclared base slot. Additions belong
        /// at the end so that existing slots keep their positions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Name();
        
        int DM_MemberCount();
        
        /// <summary>
        /// Each call crosses the interface boundary and returns a fresh BSTR, which the marshaller
        /// converts and frees. Reading many members therefore costs one round trip apiece.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Members(int argIndex);
        
        /// <summary>
        /// The two nets come back as separate INet interface pointers in distinct slots. Swapping
        /// these two declarations would silently swap the nets seen by existing clients.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        INet DM_PositiveNet();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        INet DM_NegativeNet();
    }
}
