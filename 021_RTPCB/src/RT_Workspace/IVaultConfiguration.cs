/*
 * Declares an IUnknown-based COM interface for a configuration object. It names three base
 * interfaces, but the runtime puts only the members declared here into its vtable. For that reason
 * the object-level queries come first, in the same order as in IVHDLEntity, and the configuration
 * members follow DM_Name. Several lists are exposed as a count method beside an indexed getter.
 * The output job references can also be copied from another IVaultConfiguration.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    /// <summary>
    /// Changing the Guid breaks QueryInterface for existing callers. New members leave existing
    /// slots in place only if they are added at the end, after DM_GenerateRawBOM.
    /// </summary>
    [Guid("61D14B02-4CF3-49C2-8B88-91EAC3C17CAF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IVaultConfiguration : RT_Workspace.IConfiguration, RT_Workspace.IBaseConfiguration, RT_Workspace.IDMObject
    {
        /// <summary>
        /// From here through DM_Name, the slots match IVHDLEntity's block one for one. Editing one
        /// copy without the other gives the two interfaces different layouts.
        /// </summary>
        IntPtr DM_ObjectAdress();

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
        /// The project is passed as an untyped COM interface, so the caller must cast the returned
        /// wrapper to the interface it needs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object DM_GetVCSProject();

        void DM_SetVCSProject([In][MarshalAs(UnmanagedType.Interface)] object argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsFormulaString([MarshalAs(UnmanagedType.BStr)] string argFormula);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculateParameterValue([MarshalAs(UnmanagedType.Interface)] IParameter argParameter);

        TWorkspaceObjectId DM_ObjectKind();

        void DM_ParameterChangesClear();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetStringParameterValue([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter DM_GetParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        void DM_AddParameterBase([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

        void DM_DoCrossProbeBase();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDDMObject();

        /// <summary>
        /// TRect is returned by value through the vtable, so its managed layout has to match what
        /// the native side returns.
        /// </summary>
        rt_basic.TRect DM_BoundingRectangle();

        rt_basic.TRect DM_BoundingRectangle_Full();

        rt_basic.TRect DM_BoundingRectangle_Designator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Name();

        void DM_SetName([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Each count and its indexed getter are separate slots with no shared enumerator. A loop
        /// therefore reads the count first and then calls the getter once per index.
        /// </summary>
        int DM_ConstraintGroupCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IConstraintGroup DM_ConstraintGroups(int argIndex);

        int DM_ConstraintsFileCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ConstraintsFilePath(int argIndex);

        void DM_AddConstraintFile([MarshalAs(UnmanagedType.BStr)] string argConstraintFilePath);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetTargetDeviceName();

        /// <summary>
        /// The revision and item objects are marshaled as Rt_EDMS interface pointers. The GUID
        /// strings set and read below are plain BSTRs, and this layer applies no format check to
        /// them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision DM_CurrentRevision();

        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_Item DM_ReleaseItem();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Variant();

        void DM_SetCurrentRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetCurrentRevisionGUID();

        void DM_SetReleaseItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetReleaseItemGUID();

        void DM_SetVariant([MarshalAs(UnmanagedType.BStr)] string argValue);

        int DM_OutputJobDocumentCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OutputJobDocumentFilePath(int argIndex);

        void DM_AddOutputJobDocument([MarshalAs(UnmanagedType.BStr)] string argPath);

        int DM_OutputJobDocumentReferenceCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OutputJobDocumentReferenceFileName(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OutputJobDocumentReferenceFileDir(int argIndex);

        void DM_OutputJobDocumentReferencesAddDocumentReference([MarshalAs(UnmanagedType.Interface)] IDocument argDocument);

        void DM_OutputJobDocumentReferencesRemoveByIndex(int argIndex);

        /// <summary>
        /// The source is another object of this same interface type, marshaled as an interface
        /// pointer.
        /// </summary>
        void DM_OutputJobDocumentReferencesCopyFrom([MarshalAs(UnmanagedType.Interface)] IVaultConfiguration argConfiguration);

        void DM_OutputJobDocumentReferencesClear();

        /// <summary>
        /// Takes an integer index, a vault and a parent revision; all except the index are
        /// marshaled as interface pointers. The result is returned as a link interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevisionLink DM_OutputJobDocumentReferenceCreateItemRevisionLink(int argIndex, [MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevision argParentRevision);

        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CheckForErrors();

        /// <summary>
        /// DM_ResetCache takes and returns nothing, so its effect shows only through later calls.
        /// DM_GenerateRawBOM returns a one-byte boolean.
        /// </summary>
        void DM_ResetCache();

        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GenerateRawBOM();
    }
}
