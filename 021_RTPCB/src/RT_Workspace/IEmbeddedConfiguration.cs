using System;
using System.Runtime.InteropServices;
using rt_basic;
using Rt_EDMS;

namespace RT_Workspace
{
    /// <summary>
    /// Method order sets the vtable slot order for native callers, so do not insert, remove or
    /// reorder members. Add new ones at the end. Because this is an IUnknown-based interface, the
    /// interop layer gives these slots only this interface's own members after the IUnknown
    /// methods.
    /// </summary>
    [ComVisible(true)]
    [Guid("B491BA5A-39EA-4E4A-B8BC-6D8AE34AEF5E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEmbeddedConfiguration : IVaultConfiguration
    {
        /// <summary>
        /// This returns a raw pointer. The marshaller does no reference counting or lifetime
        /// tracking on it, so it stays valid only while the native object lives.
        /// </summary>
        IntPtr DM_ObjectAdress();
        /// <summary>
        /// Valid indexes run from 0 to DM_ParameterCount() - 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_Parameters(int argIndex);
        int DM_ParameterCount();
        /// <summary>
        /// I1 marshals the bool as a single byte rather than the default four-byte BOOL. Removing
        /// it would read or write the wrong width across the boundary.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredObject();
        int DM_LocationX();
        int DM_LocationY();
        int DM_GeneralField();
        /// <summary>
        /// The BSTR is allocated natively and freed by the marshaller after it is converted to a
        /// managed string.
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
        IDocument DM_OwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentFullPath();
        int DM_CurrentSheetInstanceNumber();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_ValidForNavigation();
        // Return the flattened net index when net identifiers have been resolved.
        int DM_NetIndex_Flat();
        // Return the sheet reference index when net identifiers have been resolved.
        int DM_NetIndex_Sheet();
        // Return the subnet index when net identifiers have been resolved.
        int DM_NetIndex_SubNet();
        // Return the logical sheet index
        int DM_SheetIndex_Logical();
        // Return the physical sheet index
        int DM_SheetIndex_Physical();
        // Return the back reference to the PCB document object
        IntPtr DM_PCBObjectHandle();
        // Return the back reference to the sch_primitive
        IntPtr DM_SCHObjectHandle();
        // Return the "UniqueId:DocumentName" of the parent PCB document
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PcbHandle();
        // Return the "UniqueId:DocumentName" of the parent SCH document
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();
        // Return the interface to the connected VHDL model entity.
        [return: MarshalAs(UnmanagedType.Interface)]
        IVHDLEntity DM_VHDLEntity();
        // Return the interface to the VCS Convergence Project
        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();
        // Set the interface for the VCS Convergence Project
        void DM_SetVCSProject([In, MarshalAs(UnmanagedType.Interface)] object argValue);
        // Return TRUE if the input string contains formulas.
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsFormulaString([In, MarshalAs(UnmanagedType.BStr)] string argFormula);
        // Return the calculated parameter value of its Formula.
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculateParameterValue([In, MarshalAs(UnmanagedType.Interface)] IParameter argParameter);
        // Return the object id value.
        TWorkspaceObjectId DM_ObjectKind();
        // Clear the parameter changes.
        void DM_ParameterChangesClear();
        // Return the parameter value based on the supplied parameter name.
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetStringParameterValue([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);
        // Return the parameter interface based on the supplied parameter name.
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argParameterName);
        // Add a parameter to the parameters collection base on the supplied parameter name and parameter value.
        void DM_AddParameterBase([In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
        // Implement cross probing.
        void DM_DoCrossProbeBase();
        // Return TRUE if this object is generated by the DDM.
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDDMObject();

        /// <summary>
        /// TRect is returned by value, so its layout must match the native structure field for
        /// field.
        /// </summary>
        TRect DM_BoundingRectangle();
        TRect DM_BoundingRectangle_Full();
        TRect DM_BoundingRectangle_Designator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Name();
        /// <summary>
        /// Keep this paired with DM_Name; both marshal the string as a BSTR.
        /// </summary>
        void DM_SetName([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        int DM_ConstraintGroupCount();
        /// <summary>
        /// Valid indexes run from 0 to DM_ConstraintGroupCount() - 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IConstraintGroup DM_ConstraintGroups(int argIndex);

        int DM_ConstraintsFileCount();
        /// <summary>
        /// Valid indexes run from 0 to DM_ConstraintsFileCount() - 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ConstraintsFilePath(int argIndex);
        /// <summary>
        /// The path is passed in as a BSTR and is only read by the callee.
        /// </summary>
        void DM_AddConstraintFile([In, MarshalAs(UnmanagedType.BStr)] string argConstraintFilePath);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetTargetDeviceName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ItemRevision DM_CurrentRevision();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Item DM_ReleaseItem();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Variant();

        /// <summary>
        /// The revision GUID travels as a string, not a Guid, so callers supply its text form.
        /// </summary>
        void DM_SetCurrentRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetCurrentRevisionGUID();

        /// <summary>
        /// Like the revision setter, this takes the GUID in text form.
        /// </summary>
        void DM_SetReleaseItemGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetReleaseItemGUID();

        void DM_SetVariant([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        int DM_OutputJobDocumentCount();
        /// <summary>
        /// Valid indexes run from 0 to DM_OutputJobDocumentCount() - 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OutputJobDocumentFilePath(int argIndex);
        void DM_AddOutputJobDocument([In, MarshalAs(UnmanagedType.BStr)] string argPath);

        /// <summary>
        /// This count is separate from DM_OutputJobDocumentCount. It covers document references,
        /// not file paths.
        /// </summary>
        int DM_OutputJobDocumentReferenceCount();
        /// <summary>
        /// This index and the one for DM_OutputJobDocumentReferenceFileDir share the 0 to
        /// DM_OutputJobDocumentReferenceCount() - 1 range. Use the same index to pair a name with
        /// its folder.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OutputJobDocumentReferenceFileName(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OutputJobDocumentReferenceFileDir(int argIndex);
        void DM_OutputJobDocumentReferencesAddDocumentReference([In, MarshalAs(UnmanagedType.Interface)]IDocument argDocument);
        /// <summary>
        /// Removing shifts the indexes of later references, so refetch the count after each
        /// removal.
        /// </summary>
        void DM_OutputJobDocumentReferencesRemoveByIndex(int argIndex);
        /// <summary>
        /// The argument is typed as the base IVaultConfiguration, so any vault configuration can be
        /// the source.
        /// </summary>
        void DM_OutputJobDocumentReferencesCopyFrom([In, MarshalAs(UnmanagedType.Interface)]IVaultConfiguration argConfiguration);
        void DM_OutputJobDocumentReferencesClear();
        
        /// <summary>
        ///  Creates an item revision link defined as a member of the members collection of a Document and using
        ///  the info of the parent revision.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ItemRevisionLink DM_OutputJobDocumentReferenceCreateItemRevisionLink(int argIndex, 
            [In, MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault,
            [In, MarshalAs(UnmanagedType.Interface)]IULB_ItemRevision argParentRevision);

        /// <summary>
        /// The result is a string rather than a flag, so callers inspect its content to judge
        /// whether errors were found.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CheckForErrors();
        void DM_ResetCache();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GenerateRawBOM();

        /// <summary>
        ///  This property returns the name of the device name of the VHDL entity.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DeviceName();


        /// <summary>
        ///  This property returns the memory name of the device name of the VHDL entity.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DeviceMemory();


        /// <summary>
        ///  This property returns the device name with memory information of the VHDL entity.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DeviceFullName();

        /// <summary>
        /// This is returned as a COM interface pointer, which the marshaller wraps in a runtime
        /// callable wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IOptionsStorage DM_OptionsStorage();
        void DM_CreateStorageConstraintFile();
    }
}
