/*
 * Declares the COM-visible contract for a folder-based sheet object in the workspace model. It
 * repeats every IDMObject member first, in the base order, so the vtable starts with the inherited
 * slots. It then appends two folder-specific queries, a path and a sub-folder flag. Clients reach
 * those two through the Guid below; the shared object-model members behave as on any other
 * IDMObject.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace {
    /// <summary>
    /// With InterfaceIsIUnknown the interface exposes no IDispatch slots, so clients bind by vtable
    /// position only. The Guid is the IID naming this exact layout, so reordering, inserting or
    /// removing a member calls for a new Guid.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CDE642CD-6D75-4FEF-9942-021638823155")]
    public interface IDeviceSheetFolder : IDMObject {
        
        /// <summary>
        /// .NET COM interop does not carry base-interface methods into a derived interface's
        /// vtable, so each inherited member is redeclared here with new, in the base order.
        /// Deleting or moving one shifts every later slot, and existing callers then land on the
        /// wrong method.
        /// </summary>
        new System.IntPtr DM_ObjectAdress();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        new IParameter DM_Parameters(int argIndex);
        
        new int DM_ParameterCount();
        
        /// <summary>
        /// I1 marshals the bool as a single byte instead of the default four-byte BOOL; both sides
        /// must use the same width or the result is misread.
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
        
        /// <summary>
        /// These handles cross the boundary as raw IntPtr values that the marshaller neither counts
        /// nor releases, so they stay usable only while the native object behind them lives.
        /// </summary>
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
        
        new rt_basic.TRect DM_BoundingRectangle();
        
        new rt_basic.TRect DM_BoundingRectangle_Full();
        
        new rt_basic.TRect DM_BoundingRectangle_Designator();
        
        /// <summary>
        /// Slots from here on belong to this interface alone. New members go after
        /// DM_IncludeSubFolders so that every existing slot keeps its position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FolderPath();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IncludeSubFolders();
    }
}
