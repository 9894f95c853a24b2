namespace Rt_EDMS;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// Declaring the interface as InterfaceIsIUnknown means native callers reach each member by its
/// vtable slot. Slots follow the declaration order in this file, after the three IUnknown methods.
/// Moving, inserting or deleting a member shifts every later slot, so existing native callers would
/// invoke the wrong method with mismatched arguments. New members can only be appended at the end.
/// </summary>
[ComVisible(true)]
[Guid("E4101A85-6211-4AC0-BC98-48FF2DA88B2E")]
[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDMS_Vault {
    // Return the memory address of the vault object.
    IntPtr ObjectAddress();

    // The vault type ID.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetVaultTypeID();

    // The vault object ID.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetVaultGUID();

    // The vault's HRID.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHRID();

    // The vault's description.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetDescription();

    // True if vault is enabled.
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetEnabled();

    // Vault mode.
    TEDMS_VaultMode GetMode();

    // The user ID of the organization of the user logged in to the vault.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetUserOrganizationGUID();

    // The user ID of the user who is logged in to the vault.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetUserGUID();

    // Whether or not the current user has administrator priveleges.
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIsAdminUser();

    // URL of the web service entry point for this vault
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetServiceURL();

    // Whether or not the DXP Workgroup vault object can be updated.
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetCanUpdate();

    // Enable or disable the DXP Workgroup vault object.
    void SetEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);

    // Close the DXP Workgroup vault connection.
    void CloseVault();

    // Assigns values from string buffer.
    void ImportFromParameters([In, MarshalAs(UnmanagedType.BStr)] string argParameters);

    // Stores the registry settings for a DXP Workgroup vault object in the Melnotro Designer
    // settings file.
    [return: MarshalAs(UnmanagedType.BStr)]
    string ExportToParameters();

    // Checks the connection to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncSimpleResult CheckConnection(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)]IEDM_AsyncContext argContext);

    // Open the editor that allows the modification of the connection settings of the vault.
    [return: MarshalAs(UnmanagedType.I1)]
    bool EditConnection();

    // Open the editor that allows the modification of the properties associated with the
    // vault.
    [return: MarshalAs(UnmanagedType.I1)]
    bool EditProperties();

    // Shows the DXP Workgroup Explorer using this vault
    [return: MarshalAs(UnmanagedType.I1)]
    bool ShowExplorer();

    // Returns a new async. context object.
    [return: MarshalAs(UnmanagedType.Interface)] 
    IEDM_AsyncContext CreateAsyncContext();

    // Returns a new async. result list object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncResultList CreateAsyncResultList();

    // Returns a new ACL entry object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ACLEntry CreateACLEntry();

    // Returns a new item object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Item CreateItem();

    // Returns a new item revision object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevision CreateItemRevision();

    // Returns a new item link object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemLink CreateItemLink();

    // Returns a new item revision link object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLink CreateItemRevisionLink();

    // Returns a new folder object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Folder CreateFolder();

    // Returns a new folder parameter object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FolderParameter CreateFolderParameter();

    // Returns a new operation object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Operation CreateOperation();

    // Returns a new life-cycle definition object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleDefinition CreateLifeCycleDefinition();

    // Returns a new life-cycle stage object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStage CreateLifeCycleStage();

    // Returns a new content type link object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ContentTypeLink CreateContentTypeLink();

    // Returns a new life-cycle state object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleState CreateLifeCycleState();

    // Returns a new life-cycle state change object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStateChange CreateLifeCycleStateChange();

    // Returns a new life-cycle state transition object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStateTransition CreateLifeCycleStateTransition();

    // Returns a new revision naming scheme object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNamingScheme CreateRevisionNamingScheme();

    // Returns a new revision naming scheme level object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNameLevel CreateRevisionNameLevel();

    // Returns a new data folders list object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_DataFoldersList CreateDataFoldersList();

    // Returns a new tag family object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagFamily CreateTagFamily();

    // Returns a new tag object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Tag CreateTag();

    // Returns a new item tag object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemTag CreateItemTag();

    // Returns a new interface list
    [return: MarshalAs(UnmanagedType.Interface)]
    rt_basic.IInterfaceList CreateInterfaceList();

    // Returns the content type object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ContentType ContentTypeByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the operation object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Operation OperationByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the folder object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Folder FolderByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the folder type object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FolderType FolderTypeByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the item object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Item ItemByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the item object with a specified HRID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Item ItemByHRID([In, MarshalAs(UnmanagedType.BStr)] string argHRID);

    // Returns the item link object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemLink ItemLinkByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the item revision object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevision ItemRevisionByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the revision object with a specified ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevision ItemRevisionByHRID([In, MarshalAs(UnmanagedType.BStr)] string argHRID);

    // Returns the item revision link object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLink ItemRevisionLinkByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the language object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Language LanguageByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the life-cycle definition object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleDefinition LifeCycleDefinitionByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the life-cycle state object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleState LifeCycleStateByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the revision naming scheme object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNamingScheme RevisionNamingSchemeByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the tag family object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagFamily TagFamilyByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the tag object with a specified global unique ID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Tag TagByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

    // Returns the available content types with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ContentTypesResult GetContentTypesByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available operations with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_OperationsResult GetOperationsByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, [MarshalAs(UnmanagedType.I1)] bool argRecursive, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available folders with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult GetFoldersByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, [MarshalAs(UnmanagedType.I1)] bool argRecursive, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available folder types with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FolderTypesResult GetFolderTypesByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available items with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult GetItemsByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available items with specified HRIDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult GetItemsByHRID([In, MarshalAs(UnmanagedType.BStr)] string argHRIDList, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item links with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemLinksResult GetItemLinksByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item revisions with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult GetItemRevisionsByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item revisions with specified HRIDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult GetItemRevisionsByHRID([In, MarshalAs(UnmanagedType.BStr)] string argHRIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item revisions with specified source global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult GetItemRevisionsBySourceGUID([In, MarshalAs(UnmanagedType.BStr)] string argSourceGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item revision links with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLinksResult GetItemRevisionLinksByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available languages with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LanguagesResult GetLanguagesByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available life-cycle definitions with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleDefinitionsResult GetLifeCycleDefinitionsByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available life-cycle states with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStatesResult GetLifeCycleStatesByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available revision naming schemes with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNamingSchemesResult GetRevisionNamingSchemesByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available tag families with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagFamiliesResult GetTagFamiliesByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available tags with specified global unique IDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagsResult GetTagsByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, [MarshalAs(UnmanagedType.I1)] bool argRecursive, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the content types in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ContentTypesResult GetAllContentTypes(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the operations in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_OperationsResult GetAllOperations(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the folders in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult GetAllFolders(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the folder types in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FolderTypesResult GetAllFolderTypes(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the languages in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LanguagesResult GetAllLanguages(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the life-cycle definitions in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleDefinitionsResult GetAllLifeCycleDefinitions(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the life-cycle states in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStatesResult GetAllLifeCycleStates(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns all of the revision naming schemes in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNamingSchemesResult GetAllRevisionNamingSchemes(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available operations with given parent operations.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_OperationsResult GetOperations([In, MarshalAs(UnmanagedType.BStr)] string argParentOperationGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_OperationTypeGUIDs, [In, MarshalAs(UnmanagedType.I1)] bool argRecursive, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available folders with given parent folders.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult GetFolders([In, MarshalAs(UnmanagedType.BStr)] string argParentFolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_FolderTypeGUIDs, [In, MarshalAs(UnmanagedType.I1)] bool argRecursive, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available items within given folders.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult GetItemsForFolder([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ContentTypeGUIDs, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available tags with given tag families.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagsResult GetTagsForTagFamily([In, MarshalAs(UnmanagedType.BStr)] string argTagFamilyGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the source data files for an item revision.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_DataFoldersResult GetDataFilesForItemRevision([In, MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUIDs, [In] TULB_ReleasedFileTypeSet argDataFileTypes, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Downloads source data files for an item revision to a temporary folder.  The
    // argDestinationPath variable must be empty at present.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncFileResult DownloadDataFilesForItemRevision([In, MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUID, [In] TULB_ReleasedFileTypeSet argDataFileTypes, [In, MarshalAs(UnmanagedType.BStr)] string argDestinationPath, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback,[MarshalAs(UnmanagedType.Interface)]IEDM_AsyncContext argContext);

    // Returns the available item revision link types.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLinkTypesResult GetItemRevisionLinkTypes(TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Get the item revision links with the given filter settings
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLinksResult GetItemRevisionLinks([In, MarshalAs(UnmanagedType.BStr)] string argFilter_ParentItemRevisionGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ChildItemRevisionGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the item revision links with given parent and child item revisions.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLinksResult GetItemRevisionLinksByChildrenAndParents([In, MarshalAs(UnmanagedType.BStr)] string argFilter_ParentItemRevisionGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ChildItemRevisionGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the item revisions links with a given type.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionLinksResult GetItemRevisionLinksByType([In, MarshalAs(UnmanagedType.BStr)] string argLinkTypeGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ParentItemRevisionGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ChildItemRevisionGUIDs);

    // Returns the item links with given parent and child items.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemLinksResult GetItemLinks([In, MarshalAs(UnmanagedType.BStr)] string argFilter_ParentItemGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ChildItemGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the item links with given type.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemLinksResult GetItemLinksByType([In, MarshalAs(UnmanagedType.BStr)] string argLinkTypeGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext, [In, MarshalAs(UnmanagedType.BStr)] string argParentItemGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argChildItemGUIDs);

    // Returns the item tags with given tags and items.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemTagsResult GetItemTags([In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_TagGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available life-cycle state changes with specified item revisions.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStateChangesResult GetStateChangesForItemRevision([In, MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the bill of material hierarchy for the given list of item revisions.  Each
    // starting item revision should be followed by a ';'.  A value of -1 for argMaxLevel will
    // return all descendent item revisions.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionNodesResult GetBOMHierarchy([In, MarshalAs(UnmanagedType.BStr)] string argStartingItemRevisionGUIDs, [In] int argMaxLevels, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the bill of material where used hierarchy for the given list of item
    // revisions.  Each starting item revision should be followed by a ';'.  A value of -1 for
    // argMaxLevel will return all ancestor item revisions.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionNodesResult GetWhereUsedHierarchy([In, MarshalAs(UnmanagedType.BStr)] string argStartingItemRevisionGUIDs, [In] int argMaxLevels, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new folders to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult AddFolders([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argFolders, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new item links to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemLinksResult AddItemLinks([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemLinks, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new items to the vault.  Supplying new item revisions is optional.  Supplied item
    // revisions can be added to items that already exist.  If these are left blank then there
    // should be only one item revision for each item.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult AddItems([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItems, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemRevisions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new revision naming schemes to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNamingSchemesResult AddRevisionNamingSchemes([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argRevisionNamingSchemes, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new life-cycle definitions to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleDefinitionsResult AddLifeCycleDefinitions([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argLifeCycleDefinitions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new LCS state changes to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleStateChangesResult AddLifeCycleStateChanges([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argLifeCycleStateChanges, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new item revisions to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult AddItemRevisions([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemRevisions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new tag families to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagFamiliesResult AddTagFamilies([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argTagFamilies, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new tags to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagsResult AddTags([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argTags, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Add new item tags to the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemTagsResult AddItemTags([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemTags, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Create item tags in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemTagsResult AssignItemTags([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemTags, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing folders in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult UpdateFolders([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argFolders, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing items in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult UpdateItems([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItems, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing item revisions in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult UpdateItemRevisions([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemRevisions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing revision naming schemes in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_RevisionNamingSchemesResult UpdateRevisionNamingSchemes([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argRevisionNamingSchemes, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing life-cycle definitions in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_LifeCycleDefinitionsResult UpdateLifeCycleDefinitions([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argLifeCycleDefinitions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing tag families in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagFamiliesResult UpdateTagFamilies([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argTagFamilies, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Modify existing tags in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_TagsResult UpdateTags([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argTags, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove folders from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteFolders([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove items from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteItems([In, MarshalAs(UnmanagedType.BStr)] string argItemGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove item revisions from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteItemRevisions([In, MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove revision naming schemes from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteRevisionNamingSchemes([In, MarshalAs(UnmanagedType.BStr)] string argSchemeGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove life-cycle definitions from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteLifeCycleDefinitions([In, MarshalAs(UnmanagedType.BStr)] string argLifeCycleDefinitionGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove tag families from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteTagFamilies([In, MarshalAs(UnmanagedType.BStr)] string argTagFamilyGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Remove tags from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteTags([In, MarshalAs(UnmanagedType.BStr)] string argTagGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Soft remove folders from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult SoftDeleteFolders([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Soft remove items from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult SoftDeleteItems([In, MarshalAs(UnmanagedType.BStr)] string argItemGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Search items in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult SearchItems([In, MarshalAs(UnmanagedType.BStr)] string argFilter_HRIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_Descriptions, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ContentTypeGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_FolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_LifeCycleDefinitionGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_RevisionNamingSchemeGUIDs, [In] int argMaximumCount, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Search item revisions in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult SearchItemRevisions([In, MarshalAs(UnmanagedType.BStr)] string argFilter_HRIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_Descriptions, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_Comments, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_AncestorRevisionGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_LifeCycleStateGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ContentTypeGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_FolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_DataFileHRIDs, [In]int argMaximumCount, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Search vault. Returns item revisions.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncSearchResult SearchVault([In, MarshalAs(UnmanagedType.BStr)] string argQuery, [In, MarshalAs(UnmanagedType.Interface)] IEDM_SearchOptions argSearchOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Search suggestions.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncSuggestionsResult GetSearchSuggestions([In, MarshalAs(UnmanagedType.BStr)] string argQuery, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Release an item revision and all of its associated objects.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevisionsResult ReleaseItemRevision([In, MarshalAs(UnmanagedType.Interface)] IULB_ItemRevision argItemRevision, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argItemRevisionLinks, [In, MarshalAs(UnmanagedType.Interface)] IULB_DataFoldersList argFolderList, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Create a new script for execution on the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_Script CreateScript();

    // Execute a script on the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncScriptResult ExecuteScript([In, MarshalAs(UnmanagedType.BStr)] string argCaption, [MarshalAs(UnmanagedType.Interface)] IEDM_Script argScript, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Get the ACL entries for a given object
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ACLEntriesResult GetACLEntries([In, MarshalAs(UnmanagedType.BStr)] string argObjectGUID, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback,  [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Set the ACL entries for a given object
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ACLEntriesResult SetACLEntries([In, MarshalAs(UnmanagedType.BStr)] string argObjectGUID, [In] TEDM_ObjectClass argObjectClass, [In, MarshalAs(UnmanagedType.I1)] bool argApplyToChildren, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argACLEntries, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Search users on the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_UsersResult SearchUsers([In, MarshalAs(UnmanagedType.BStr)] string argQuery, [In, MarshalAs(UnmanagedType.I1)] bool argSearchOrganization, [In] int argMaximumCount, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Set the object sharing for a given object and its children.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ACLEntriesResult SetObjectSharing([In, MarshalAs(UnmanagedType.BStr)] string argObjectGUID, [In] TEDM_ObjectClass argObjectClass, [In, MarshalAs(UnmanagedType.I1)] bool argApplyToChildren, [In, MarshalAs(UnmanagedType.I1)] bool argSetSharingControl, [In] int argSharingControl, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argACLEntries, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the user details for the currently logged in user.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_User GetUserDetails();

    // Returns a new move record object.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_MoveRecord CreateMoveRecord();

    // Move objects (Item/Item Revision/Folder).
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult MoveObjects([In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argMoveRecords, [In] TEDM_ObjectClass argObjectClass, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Search groups on the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_GroupsResult SearchGroups([In, MarshalAs(UnmanagedType.BStr)] string argQuery, [In] int argMaximumCount, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns unique session identity.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetSessionHandle();

    // Returns the URL of the catalog service.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetCatalogURL();

    // Returns the list of DXP Workgroup licenses for the currently connected instance of the
    // product.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDMS_LicensesInfo RetrieveDXPAppServerLicensesInfo();

    // Returns the list of Melnotro Vault licenses for the currently connected instance of the
    // product.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDMS_LicensesInfo RetrieveVaultLicensesInfo();

    // Returns lists of IDs and metadata for parameters.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncParametersMetadataResult GetParametersMetadata([In, MarshalAs(UnmanagedType.BStr)] string argFilter_ScopeGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Updates parameters metadata.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncResult UpdateParametersMetadata([In, MarshalAs(UnmanagedType.Interface)] IEDM_ParametersMetadataResult argParams, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the URL of the Acquisition Web service for the vault.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAcquisitionServiceURL();

    // Returns the URL of the AppRegistry Web service for the vault.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAppRegistryServiceURL();

    // Set the object sharing for a given object and its children.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ACLEntriesResult SetObjectSharingAndPayload([In, MarshalAs(UnmanagedType.BStr)] string argObjectGUID, [In] TEDM_ObjectClass argObjectClass, [MarshalAs(UnmanagedType.I1)] bool argApplyToChildren, [MarshalAs(UnmanagedType.I1)] bool argSetSharingControl, [MarshalAs(UnmanagedType.I1)] bool argSetPayloadShared, int argSharingControl, [MarshalAs(UnmanagedType.I1)] bool argIsPayloadShared, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argACLEntries, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns datasheets download URLs from item revision Guids.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_URLResult GetItemRevisionDownloadURLs([In, MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Validates vault session. It returns success only when service is available. It can
    // return an error only if there are communications problems or session is turned off.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncSimpleResult ValidateSession();

    // Returns the host-hidden state of this vault.
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIsHidden();

    // Property specifying value of host-hidden state in which the host manually decided to
    // hide the vault (from UI etc).
    void SetIsHiddenManually([In, MarshalAs(UnmanagedType.I1)] bool argIsHidden);

    // Returns the items with specified search filter settings in per page format.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult GetItemsPerPageForFolder([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ContentTypeGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemHRID, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemDescription, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemComment, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext, int argCurrentPage, int argPageSize);

    // Returns the items count with specified search filter settings in per page format.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_ItemsCountResult GetFolderItemsCount([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ContentTypeGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemHRID, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemDescription, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemComment, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the items with specified search filter settings in per page format with order.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult GetItemsPerPageForFolderOrdering([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ContentTypeGUIDs, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemHRID, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemDescription, [In, MarshalAs(UnmanagedType.BStr)] string argFilter_ItemComment, [In, MarshalAs(UnmanagedType.BStr)] string argOrderBy, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext, int argCurrentPage, int argPageSize);

    // Search vault. Returns item revisions or items.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncRawSearchResult RawSearchVault([In, MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchOptions argSearchOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns true if vault is managed (over HTTP).
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIsManaged();

    // Returns the available components (item revisions) for given items.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ComponentsResult GetComponents([In, MarshalAs(UnmanagedType.BStr)] string argItemGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the operation object with a specified HRID under a given parent operation.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Operation OperationByHRID([In, MarshalAs(UnmanagedType.BStr)] string argHRID, [In, MarshalAs(UnmanagedType.BStr)] string argParentOperationGUID);

    // Returns the folder object with a specified HRID under a given parent folder.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_Folder FolderByHRID([In, MarshalAs(UnmanagedType.BStr)] string argHRID, [In, MarshalAs(UnmanagedType.BStr)] string argParentFolderGUID);

    // Returns the last Item Revision object of an Item
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemRevision GetLastItemRevision([In, MarshalAs(UnmanagedType.BStr)] string argItemGUID);

    // Checks whether the vault feature is supported
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsFeatureSupported([In, MarshalAs(UnmanagedType.BStr)] string argFeatureName);

    // Returns the item revisions with specified search filter settings that includes optional
    // parameter options. Supports original RAW search with parsing wildcards and non-wildcards
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncRawSearchParametersResult RawSearchParametersVault([In, MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchBaseOptions argSearchOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the ItemRevisionGUIDs that have the given parameter value.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_GUIDsResult GetItemRevisionGUIDsByParameter([In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available components (item revisions) for the given items identified by HRID
    // strings.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ComponentsResult GetComponentsByHRID([In, MarshalAs(UnmanagedType.BStr)] string argItemHRIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Return a list of metadata for given parameters.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncRawSearchValuesForParametersResult RawSearchValuesForParameters([In, MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchBaseOptions argSearchOptions, [MarshalAs(UnmanagedType.Interface)] RT_CommonInterfaces.IStrings argParameters, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback);

    // Return a list of metadata for given parameters.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncRawSearchValuesForTypedParametersResult RawSearchValuesForTypedParameters([In, MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchBaseOptions argSearchOptions, [MarshalAs(UnmanagedType.Interface)] RT_CommonInterfaces.IStrings argParameterNameTypePairs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback);

    // Remove item links from the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncBasicResult DeleteItemLinks([In, MarshalAs(UnmanagedType.BStr)] string argItemLinkGUIDs, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns image download URLs for the given image keys.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_URLResult GetImageDownloadURLs([In, MarshalAs(UnmanagedType.BStr)] string argImageKeys, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // For a component list returns the subcomponents (item revisions) with their quantity
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ComponentsResult GetComponentsForItem([In, MarshalAs(UnmanagedType.BStr)] string argItemGUID, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available folders with given child folders.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult GetFolderParentsHierarchy([In, MarshalAs(UnmanagedType.BStr)] string argFolderGUID, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item revision parameters including the MetaData information with
    // specified M_ParameterID argNameValues contains the MetaDataID
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ParametersResult GetItemRevisionParameters([In, MarshalAs(UnmanagedType.BStr)] string argNameValues, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the available item parameters including the MetaData information with specified
    // M_ParameterID argNameValues contains the MetaDataID.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ParametersResult GetItemParameters([In, MarshalAs(UnmanagedType.BStr)] string argNameValues, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Reserves HRIDs for Items in the vault.
    [return: MarshalAs(UnmanagedType.Interface)]
    rt_basic.IInterfaceList ReserveItemHRIDs([In, MarshalAs(UnmanagedType.BStr)] string argHRIDs);

    // Returns the available items with specified masked HRIDs.
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_ItemsResult GetItemsByHRIDMask([In, MarshalAs(UnmanagedType.BStr)] string argHRIDMaskList, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the version of the DXP platform to which the DXP Workgroup catalog
    // subsystem is compatible. For example: 10.0.11.14199
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetProductVersion();

    // Returns the host name.
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHostName();

    /// <summary>
    /// Looks up folders by a list of global unique IDs, like GetFoldersByGUID. It takes
    /// TEDMS_GetOptions where GetFoldersByGUID takes the recursive flag. It occupies its own vtable
    /// slot after GetHostName and keeps that position.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_FoldersResult GetFoldersByGUIDExt([In, MarshalAs(UnmanagedType.BStr)] string argGUIDList, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Return the result of the call to Get Where Used
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_WhereUsedResult GetWhereUsedByItemGUID([In, MarshalAs(UnmanagedType.BStr)] string argItemGUID, int argStart, int argLimit, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Return the ItemRevision BOM Where used report
    [return: MarshalAs(UnmanagedType.Interface)]
    IULB_WhereUsedResult GetWhereUsedByRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argRevisionGUID, int argStart, int argLimit, TEDMS_GetOptions argOptions, TEDMS_VaultFlags argFlags, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncCallback argCallback, [MarshalAs(UnmanagedType.Interface)] IEDM_AsyncContext argContext);

    // Returns the connectivity monitoring object for the status of vault service(s).
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDMS_ConnectivityMonitor GetConnectivityMonitor();

    // Retrieves user details immediately if they are available.
    [return: MarshalAs(UnmanagedType.I1)]
    bool HasUserDetails([MarshalAs(UnmanagedType.Interface)]out IEDM_User argUserDetails);

    // This method clears and invalidates all caches for the vault.
    void InvalidateCache();

    /// <summary>
    /// Returns the URL of the search service as a BSTR. This is the last vtable slot, so any new
    /// member must be declared after it. Renaming it only affects managed callers, since native
    /// callers bind by slot, not by name.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetSearchServiceUrl();

    // Session members the search parts call (after the last slot above).
    // Blocks until the vault is connected and ready for requests.
    void WaitVaultReady();

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsVaultSessionStarted();

    // Signs in; the result is done when the session has started (or failed).
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_AsyncResult StartVaultSessionAsync();
}
