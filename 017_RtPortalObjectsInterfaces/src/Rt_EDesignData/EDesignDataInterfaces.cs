using System;
using System.Runtime.InteropServices;

// Host types of Rt_EDesignData that the parts refer to; members are those the code calls.
namespace Rt_EDesignData
{
    public enum TUserDefinedBrowseItemsOption
    {
    }

    public enum TVaultExplorerPanels
    {
        vep_ModalButtons,
        vep_VaultSelection,
        vep_VaultTree,
        vep_Items,
        vep_Footer,
        vep_Details,
        vep_Navigation,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6807433F-3DD0-4E58-A2A5-DDD6FBE09278")]
    public interface IEDesignDataInterface
    {
        /// <summary>Creates the planned (initial state) revision after the user confirms it; null when none was created.</summary>
        Rt_EDMS.IULB_ItemRevision CreatePlannedRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_LifeCycleState argInitialState, Rt_EDMS.IULB_ItemRevision argItemRevision,
            [MarshalAs(UnmanagedType.BStr)] string argCaption, [MarshalAs(UnmanagedType.BStr)] string argItemId, [MarshalAs(UnmanagedType.BStr)] string argSourceRevisionId, [MarshalAs(UnmanagedType.BStr)] string argSourceRevisionGUID);
        void ShowRevisionProperties(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_ItemRevision argItemRevision);
        /// <summary>Lets the user edit the revision; true when it was saved.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_ItemRevision argItemRevision);
        /// <summary>Makes a new item from the revision; true with the new item's and its folder's GUIDs.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool MakeNewItem(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Item argItem, Rt_EDMS.IULB_ItemRevision argItemRevision, [MarshalAs(UnmanagedType.BStr)] out string argNewItemGUID, [MarshalAs(UnmanagedType.BStr)] out string argNewItemFolderGUID);
        Rt_EDMS.IEDMS_DictionaryWideString CreateDictionaryWideString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CreateNewItemExt(Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] ref string argParam, out Rt_EDMS.IULB_Item argItem, out Rt_EDMS.IULB_ItemRevision argItemRevision);
        void DeleteComponents([MarshalAs(UnmanagedType.I1)] bool argValue0, [MarshalAs(UnmanagedType.BStr)] string argServerGuid, object argItemGuids, object argStubURIs);
        [return: MarshalAs(UnmanagedType.I1)]
        bool FreeBynaryUpload([MarshalAs(UnmanagedType.BStr)] ref string argParam);
        void GenerateItemHRIDList([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argNamingScheme, int argCount, object argStrings);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentTypeCodeFromContentTypeGUID([MarshalAs(UnmanagedType.BStr)] string argContentTypeGUID);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFolderTypeCodeFromFolderTypeGUID([MarshalAs(UnmanagedType.BStr)] string argFolderTypeGUID);
        Rt_EDesignData.IEDesignData_GUIActions GetGUIActions();
        VaultExplorer.ReleasedItemForm.Interfaces.IReleasedItemForm GetReleasedItemForm(VaultExplorer.ReleasedItemForm.Interfaces.TReleasedItemFormType argArgFormType, Rt_EDMS.IEDMS_Vault argArgVault);
        Rt_EDesignData.IEDesignData_ReleaseManager GetState_ReleaseManager();
        void SetInitialRevisionId(Rt_EDMS.IULB_ItemRevision argRevision, object argInner);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BC51B2C5-4B7F-4C8A-9DD7-E8C067CE1550")]
    public interface IEDesignData_ReleaseManager
    {
        Rt_EDMS.IEDM_ReleaseEntityData CreateReleaseEntityData();
        [return: MarshalAs(UnmanagedType.I1)]
        bool ReleaseEntityListExt(Rt_EDMS.IEDMS_Vault argVault, rt_basic.IInterfaceList argEntityDataList, [MarshalAs(UnmanagedType.BStr)] string argCEntityKind, [MarshalAs(UnmanagedType.BStr)] string argLifeCycleDefinitionGuid, [MarshalAs(UnmanagedType.BStr)] string argRevisionNamingSchemeGuid, out rt_basic.IInterfaceList argRltList, [MarshalAs(UnmanagedType.BStr)] out string argReleasedDatasheetsGuidList);
        void ShowInVaultExplorer([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argValue2, [MarshalAs(UnmanagedType.BStr)] string argValue3);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ChooseRevision([MarshalAs(UnmanagedType.BStr)] ref string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] ref string argItemGuid, [MarshalAs(UnmanagedType.BStr)] ref string argRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argContentTypeGuid);
        void ShowItemView([MarshalAs(UnmanagedType.BStr)] string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argItemGuid);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("522198CB-1FA6-4F4D-8546-8AA70677F017")]
    public interface IEDesignData_VaultAspectItemsPopup
    {
        void BatchEditItemRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Folder argFolder, object argItems, object argRevisions);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanCloneItemRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Folder argFolder, Rt_EDMS.IULB_ItemRevision argRevision);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanEditItemRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Folder argFolder, Rt_EDMS.IULB_ItemRevision argRevision);
        void CloneItemRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Folder argFolder, Rt_EDMS.IULB_Item argItem, Rt_EDMS.IULB_ItemRevision argItemRevision);
        void EditItemRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Folder argFolder, Rt_EDMS.IULB_Item argItem, Rt_EDMS.IULB_ItemRevision argRevision);
        void OpenItemHistory(Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] string argItemGuid);
        void CreateAndEditItem(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_Folder argFolder, [MarshalAs(UnmanagedType.BStr)] string argContentTypeGuid, object argParameters);
        void ExportData([MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_NamedInterfaceList argParameters);
        /// <summary>Places the revision (its component) in the active document.</summary>
        void PlaceItemRevision(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_ItemRevision argRevision);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("913445AB-4466-42E1-9065-63566F6644F1")]
    public interface IEDesignData_GUIActions
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool BatchItemComponentTypeChange(Rt_EDMS.IEDMS_Vault argVault, object argItemGuids, [MarshalAs(UnmanagedType.BStr)] string argComponentTypeToFocus, [MarshalAs(UnmanagedType.BStr)] out string argErrorMessage);
        [return: MarshalAs(UnmanagedType.I1)]
        bool BrowseComponentType(Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] ref string argComponentTypeGuid);
        /// <summary>The host's item browser: the revisions the user picked, as GUIDs joined with "|".</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool BrowseItemRevisions(Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] ref string argSelectedRevisionGuids);
        [return: MarshalAs(UnmanagedType.I1)]
        bool BrowseFolders(Rt_EDMS.IEDMS_Vault argValue0, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argEmpty_, object argValue3, ref Rt_EDMS.IULB_Folder argWarehouse, [MarshalAs(UnmanagedType.BStr)] ref string argSelectedFolder, [MarshalAs(UnmanagedType.BStr)] string argEmpty__);
    }
}
