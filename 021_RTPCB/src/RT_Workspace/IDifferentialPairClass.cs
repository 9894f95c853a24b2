/*
 * Exposes a differential-pair class object to COM with the same base layout as the other workspace
 * interfaces: every IDMObject member is redeclared first, in order, then a name and an indexed
 * list of member strings follow. Those three trailing methods sit in the same slot positions as in
 * IDifferentialPair, but there are no net accessors. It carries its own Guid, so clients query for
 * it separately.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace {
    /// <summary>
    /// IUnknown-only binding means no late-bound dispatch. Clients call by slot position under the
    /// IID below.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E5B06765-F8C4-43B3-AB76-803E2E1E6987")]
    public interface IDifferentialPairClass : IObjectClass, IDMObject {
        
        /// <summary>
        /// new hides the inherited declaration on the C# side, and the redeclaration is what places
        /// this slot in the exported vtable. The order here must match IDMObject's so that a
        /// pointer to this interface also works where the base is expected.
        /// </summary>
        new System.IntPtr DM_ObjectAdress();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new IParameter DM_Parameters(int argIndex);
        
        new int DM_ParameterCount();
        
        [return: MarshalAs(UnmanagedType.I1)]
        new bool DM_IsInferredObject();
        
        new int DM_LocationX();
        
        new int DM_LocationY();
        
        new int DM_GeneralField();
        
        /// <summary>
        /// BStr returns are allocated by the callee and freed by the marshaller once it has built
        /// the managed string.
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
        
        /// <summary>
        /// TRect is returned by value as a structure, so its field layout in rt_basic must match
        /// the native rectangle byte for byte.
        /// </summary>
        new rt_basic.TRect DM_BoundingRectangle();
        
        new rt_basic.TRect DM_BoundingRectangle_Full();
        
        new rt_basic.TRect DM_BoundingRectangle_Designator();
        
        /// <summary>
        /// These last three slots are the class's own. They are declared without new because no
        /// base declares them, and any extension belongs after DM_Members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Name();
        
        int DM_MemberCount();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Members(int argIndex);
    }
}
