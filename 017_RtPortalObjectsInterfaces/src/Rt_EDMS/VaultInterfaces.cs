using System;
using System.Runtime.InteropServices;

// Vault (EDMS) host types the Rt_EDMS interfaces refer to; members are those the code calls.
namespace Rt_EDMS
{
    /// <summary>
    /// Base of every vault result object.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("26B1DA33-90DB-462F-93FF-C61FD41CD1D2")]
    public interface IEDM_Result : IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
    }

    /// <summary>
    /// Base of every vault record (item, revision, folder, ...).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2A0E9AAB-4943-46C1-9ACC-37A31D97D547")]
    public interface IEDM_Record : IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("56C26728-D79F-4421-9EE6-4AC824E50929")]
    public interface IEDM_RecordResult : IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C8EC27C0-AD8A-4AA7-BA68-A34724C9C38B")]
    public interface IEDM_FileResult : IEDM_Result, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFilePath();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EC17BE8B-E72B-4031-AF17-1424CF8528EC")]
    public interface IEDM_RawSearchParametersResult : IEDM_Result, IEDM_Object
    {
        /// <summary>The parameters the search can filter on ("Name:TypeGUID", names encoded), then the dynamic (part choice) ones.</summary>
        int GetItemsCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItems(int argIndex);
        int GetDynamicItemsCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDynamicItems(int argIndex);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BE8F3ECE-3A0C-488B-9D21-C413C5DC2460")]
    public interface IEDM_RawSearchValuesForParametersResult : IEDM_Result, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("834C9015-7CF3-4496-9D3B-97C1DDE4B3A0")]
    public interface IEDM_RawSearchValuesForTypedParametersResult : IEDM_Result, IEDM_Object
    {
        /// <summary>The values found for a parameter of the given name and type GUID.</summary>
        [return: MarshalAs(UnmanagedType.Interface)] RT_CommonInterfaces.IStrings GetValues([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argType);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9A9A145E-9A02-478B-B30F-33CA31BA6B87")]
    public interface IEDM_ScriptCommandResult : IEDM_Result, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOperation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E35634F2-1772-412A-BA3C-1E1223E35E8D")]
    public interface IEDM_ParameterMetadata : IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C3087EA4-C90F-467E-A393-EA118FFB2647")]
    public interface IEDM_SearchItem : IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_SearchFilterField : IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3BA4794A-9120-4382-B5C2-975857A3B72E")]
    public interface IEDM_SearchConditionTerm : IEDM_Object
    {
        void SetField([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetValue([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BD61BF49-5343-478D-A8CF-C759430126AE")]
    public interface IEDM_Script : IEDM_Object
    {
        void AddItem(Rt_EDMS.IULB_Item argItem, Rt_EDMS.IULB_ItemRevision argRevision);
        void AddItemLink(Rt_EDMS.IULB_ItemLink argItemLink);
        void AssignItemTags(object argValue0);
        System.IAsyncResult BeginExecute(System.AsyncCallback argCallback, object argState);
        System.Func<System.IAsyncResult, Rt_EDMS.IEDM_AsyncScriptResult> EndExecute { get;
    }
        void ReleaseItemRevision(Rt_EDMS.IULB_ItemRevision argRevision, rt_basic.IInterfaceList argValue1, Rt_EDMS.IULB_DataFoldersList argDataFolderList, [MarshalAs(UnmanagedType.BStr)] string argComponentReleaseNote);
        void SetTimeOut(int argValue0);
        void StartAtomicGroup([MarshalAs(UnmanagedType.BStr)] string argId);
}

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CEF08552-D784-41F7-AF8E-D4A31622BE38")]
    public interface IEDM_User : IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOrganizationGUID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFeatureAllowed([MarshalAs(UnmanagedType.BStr)] string argFeatureName);
    }

    /// <summary>
    /// Caller data handed to an asynchronous vault request and given back with its result.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("901763E2-BCA5-49AB-9A72-FD669A1ABE33")]
    public interface IEDM_AsyncContext
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameter([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argValue1);
        object GetParameterIntf([MarshalAs(UnmanagedType.BStr)] string argName);
        void SetParameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetParameterIntf([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.IUnknown)] object argValue);
    }

    /// <summary>
    /// Called by the vault when an asynchronous request completes.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D1F7D3A9-2D4F-47AB-9EC2-25C6C7B50314")]
    public interface IEDM_AsyncCallback
    {
        void HandleResult([MarshalAs(UnmanagedType.Interface)] IEDM_AsyncResult argResult);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncInterruptor
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncScriptTask
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C9F30BE2-6CDE-40CB-80CA-E964F64C048C")]
    public interface IULB_Item : IEDM_ShareableRecord, IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentTypeGUID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsActive();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLatestRevisionGUID();
        rt_basic.IInterfaceList GetRevisions();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLifeCycleDefinitionGUID();
        int GetParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterName(object argI);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValue(object argI);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionNamingSchemeGUID();
        void SetContentTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetFolderGUID([MarshalAs(UnmanagedType.BStr)] string argFolderGuid);
        void SetLifeCycleDefinitionGUID([MarshalAs(UnmanagedType.BStr)] string argGuid);
        void SetRevisionNamingSchemeGUID([MarshalAs(UnmanagedType.BStr)] string argGuid);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFolderGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("46310D01-75C6-4B9F-BD68-1EDA06267E1E")]
    public interface IULB_ItemRevision : IEDM_ShareableRecord, IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAncestorRevisionGUID();
        void ClearRevisionIdLevels();
        void ClearRevisionIdSeparators();
        void AddRevisionIdLevel([MarshalAs(UnmanagedType.BStr)] string argValue);
        void AddRevisionIdSeparator([MarshalAs(UnmanagedType.BStr)] string argValue);
        double GetCreatedDate();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsVisible();
        void SetAncestorRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetItemHRID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetReleaseDate(double argValue);
        void SetRevisionId([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComment();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentTypeGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFolderGUID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsActive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsApplicable();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemHRID();
        rt_basic.IInterfaceList GetLifeCycleStateChanges();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLifeCycleStateGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSourceGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSourceVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterByName([MarshalAs(UnmanagedType.BStr)] string argParameterNameMainFilename);
        int GetParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterName(int argI);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValue(int argI);
        double GetReleaseDate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionIdLevel(int argValue0);
        int GetRevisionIdLevelCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionIdSeparator(int argValue0);
        int GetRevisionIdSeparatorCount();
        void SetComment([MarshalAs(UnmanagedType.BStr)] string argName);
        void SetContentTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argDescription);
        void SetFolderGUID([MarshalAs(UnmanagedType.BStr)] string argFolderGuid);
        void SetItemGUID([MarshalAs(UnmanagedType.BStr)] string argItemGuid);
        void SetLifeCycleStateGUID(object argInitialLifeCycleStateGuid);
        void SetParameter([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argCaption);
        void SetParameterWithRealValue([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argDisplayValue, [MarshalAs(UnmanagedType.BStr)] string argTypeGuid, double argRealValue);
        void ClearParameters();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("546194EB-6243-4E1B-9254-40F7AB4B370D")]
    public interface IULB_ItemLink : IEDM_Record, IEDM_Object
    {
        void SetChildItemGUID([MarshalAs(UnmanagedType.BStr)] string argItemGuid);
        void SetChildVaultGUID([MarshalAs(UnmanagedType.BStr)] string argVaultGuid);
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetLinkTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetParameter([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argCaption);
        void SetParentItemGUID([MarshalAs(UnmanagedType.BStr)] string argItemGuid);
        void SetParentVaultGUID([MarshalAs(UnmanagedType.BStr)] string argVaultGuid);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetChildItemGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4DAE7F4D-3927-4AC4-9796-5452E07570C2")]
    public interface IULB_ItemRevisionLink : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetChildItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetChildVaultGUID();
        void SetChildItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argRevisionGuid);
        void SetChildVaultGUID([MarshalAs(UnmanagedType.BStr)] string argVaultGuid);
        void SetData([MarshalAs(UnmanagedType.BStr)] string argDiscoveryData);
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetParentItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argRevisionGuid);
        void SetParentVaultGUID([MarshalAs(UnmanagedType.BStr)] string argVaultGuid);
        void SetHRID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetLinkTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCreatedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCreatedByName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void ClearParameters();
        void SetParameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentItemRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentVaultGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DEBA8E70-4705-4837-A623-553312FE6429")]
    public interface IULB_ItemRevisionLinkType : IEDM_Record, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EF5A0598-3A9F-45EE-919F-57C76C2A0320")]
    public interface IULB_ItemTag : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTagGUID();
        void SetItemGUID([MarshalAs(UnmanagedType.BStr)] string argItemGuid);
        void SetTagGUID([MarshalAs(UnmanagedType.BStr)] string argComponentTypeGuid);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("676CC4CF-3CDF-447E-AA7C-7CCC7D0FDF8A")]
    public interface IULB_Tag : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentTagGUID();
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetHRID([MarshalAs(UnmanagedType.BStr)] string argComponentTypeTagName);
        void SetParentTagGUID([MarshalAs(UnmanagedType.BStr)] string argParentComponentTypeTagGuid);
        void SetTagFamilyGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B7C2B111-EB55-4723-B7E1-1145C453119C")]
    public interface IULB_TagFamily : IEDM_Record, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("366125E2-327A-47CA-8EBE-30D608052A2D")]
    public interface IULB_ACLEntry : IEDM_Record, IEDM_Object
    {
        void SetAllowPermissions(int argPermissionReadWrite);
        void SetObjectGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetUserScope([MarshalAs(UnmanagedType.BStr)] string argOrganizationGuid);
        void SetUserScopeMode(object argEDM_ACLUSM_ORGANIZATION);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("78A21C0A-10AF-4056-A711-16C3C476A91C")]
    public interface IULB_Component : IEDM_Record, IEDM_Object
    {
        rt_basic.IInterfaceList GetFootprints();
        rt_basic.IInterfaceList GetSymbols();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("29963E9E-201C-494A-A4BB-60E83BF221AC")]
    public interface IULB_ContentType : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F2C3716D-D4B6-428E-B8FE-F85112A96E9C")]
    public interface IULB_ContentTypeLink : IEDM_Record, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F4D27EFE-B9E5-463C-88DE-E79E531E96D0")]
    public interface IULB_DataFile : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1B5ABC41-8A8A-4840-A988-51F8DA33902D")]
    public interface IULB_DataFoldersList : IEDM_Object
    {
        void Add(object argEftPrimaryFile, [MarshalAs(UnmanagedType.BStr)] string argFolderPath);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("70747B44-3C9C-46E3-8E2C-36C9DD6B5004")]
    public interface IULB_FolderParameter : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefaultValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        void SetDefaultValue([MarshalAs(UnmanagedType.BStr)] string argLibrary);
        void SetFolderGUID([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetHRID([MarshalAs(UnmanagedType.BStr)] string argName);
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCreatedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCreatedByName([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0EEBBE8D-DDE7-4B33-84EE-2476FC69E772")]
    public interface IULB_FolderType : IEDM_Record, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E579C7B7-3492-41A7-BCFD-C1E24CB11B7C")]
    public interface IULB_Language : IEDM_Record, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("AE1004B4-F4A6-49DE-8834-1B4C6AE9C578")]
    public interface IULB_LifeCycleState : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsApplicable();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsInitialState();
        int GetTextColor();
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetHRID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCreatedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCreatedByName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetColor([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetTextColor([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDefinitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetStageGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetIsApplicable([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsInitialState([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C25240BC-DC96-450A-AC81-1D3C0DB3C6E6")]
    public interface IULB_LifeCycleStateChange : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStateAfterGUID();
        double GetCreatedDate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreatedByName();
        void SetItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetStateTransitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNote([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemRevisionGUID();
        double GetLastModifiedDate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNote();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("76B7763A-9B9F-41C7-979C-B13665532182")]
    public interface IULB_LifeCycleStateTransition : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMenuText();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStateFromGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStateToGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CCC72DFE-68AC-40A7-96DF-AEF52E31BE41")]
    public interface IULB_MoveRecord : IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6965A924-60BB-4EB4-9504-D386ED8C3469")]
    public interface IULB_OperationParameter : IEDM_Record, IEDM_Object
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1E757DCF-FAE5-4B53-BF56-70F24F12DB83")]
    public interface IULB_RevisionNameLevel : IEDM_Record, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSeparator();
        int GetMinimumWidth();
        int GetLevel();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSequence();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_WhereUsedResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_ConnectivityMonitor
    {
        /// <summary>Whether the workspace server can be reached.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckConnectivity();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6B123B22-A457-4DB1-AB76-212780FD144B")]
    public interface IEDMS_DictionaryWideString : RT_CommonInterfaces.IInterfaces
    {
        void NewPair([MarshalAs(UnmanagedType.BStr)] string argParamNameLastLibraryIndex, [MarshalAs(UnmanagedType.BStr)] string argValue1, out int argN);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_InterfaceContainer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("70058C04-4F2A-4D19-BD10-89007CA18395")]
    public interface IEDMS_ManagedProject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8A8665A9-E2EF-43AA-9A45-3AE52BD9E26E")]
    public interface IEDMS_ManagedProjectItem
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1B2B85A5-7E91-402A-9E32-348A9659C800")]
    public interface IEDMS_ManagedProjectParameter
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("60520840-73B4-4F0B-B17B-B9F9BB0520E9")]
    public interface IEDMS_ManagedProjectSharing
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BC5E302D-5996-4B8C-9F1D-957CE184F6DF")]
    public interface IEDMS_ManagedProjectsServicePreferences
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("25C2176C-5E9F-4B6B-91F0-E00D64ED1A86")]
    public interface IEDMS_ManagedUserItem
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("602E4079-6AEC-4488-A435-9198066A3548")]
    public interface IEDMS_SearchTemplate
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetHRID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetShortcut();
        int GetAccessType();
        [return: MarshalAs(UnmanagedType.BStr)] string GetCreatedByGUID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetFolders();
        [return: MarshalAs(UnmanagedType.BStr)] string GetComponentTypes();
        [return: MarshalAs(UnmanagedType.BStr)] string GetParameters();
        [return: MarshalAs(UnmanagedType.BStr)] string GetDynamicParameters();
        [return: MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplateHead GetHead();
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetHRID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShortcut([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAccessType(int argValue);
        void SetFolders([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetComponentTypes([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetParameters([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDynamicParameters([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetHead([MarshalAs(UnmanagedType.Interface)] IEDMS_SearchTemplateHead argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_SearchTemplateHead
    {
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsDynamicParametersSupported();
        void SetIsDynamicParametersSupported([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DE0C08B8-E1F9-437D-A715-50D16BB20185")]
    public interface IEDMS_SearchTemplateSharing
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CE873F3B-7926-49F5-BD0A-43A838B3AD7F")]
    public interface IEDMS_TaskAssignmentRuleGroup
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("32AA13B4-BE2B-43A5-AA0A-5594C3FC8F5D")]
    public interface IEDMS_TaskAssignmentRuleGroupData
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A3B2F6AA-32A8-4B0E-80BF-0F48D310B4A4")]
    public interface IEDMS_TaskAttribute
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();
        void SetHRID([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("49D6137C-8390-4BEC-8572-7B51DA8DE8F2")]
    public interface IEDMS_TaskStreamItemChange
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDataBefore();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDataAfter();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_VaultClient
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("83AF9E59-67E2-452B-AE52-EC280B197438")]
    public interface IVCSRepository
    {
    }

    public enum TEDMS_VaultMode
    {
        eVaultMode_Personal,
        eVaultMode_Enterprise,
        eVaultMode_Satellite,
        eVaultMode_Web,
        // Names the callers use for these members.
        EDMS_VM_SERVER = 4,
    }

    public enum TEDM_ObjectClass
    {
        eObjectClass_Item,
        eObjectClass_ItemRevision,
        eObjectClass_Folder,
        eObjectClass_Facet,
        eObjectClass_DataFolder,
        eObjectClass_Operation,
        eObjectClass_LifeCycle,
        eObjectClass_LifeCycleStateTransition,
        // Name the callers use for this member.
        EDM_OC_FOLDER = eObjectClass_Folder,
        // No object class: a search over all classes.
        EDM_OC_UNKNOWN = -1,
    }

    public enum TEDM_SearchConditionFieldType
    {
        eIntegerType,
        eDoubleType,
        eDateTimeType,
        eTextType,
        eUnknownType,
        // Names the callers use for these members.
        eEDM_SearchConditionFieldTypeNumeric = eDoubleType,
    }

    public enum TEDM_SearchConditionOccur
    {
        eMust,
        eShould,
        eMustNot,
        // Names the callers use for these members.
        eEDM_SearchConditionOccurMust = eMust,
        eEDM_SearchConditionOccurShould = eShould,
        eEDM_SearchConditionOccurMustNot = eMustNot,
    }

    public enum TTaskConditionType
    {
        tctAnd,
        tctOr,
    }

    public enum TTaskSortDirection
    {
        tsdAsk,
        tsdDesc,
    }

    public enum TTaskStateType
    {
        stUnknow,
        stAwaiting,
        stApproved,
        stRejected,
        stCancelled,
        stCompleted,
        stInProgress,
    }

    public enum TTaskType
    {
        ttUnknow,
        ttLyfeCycleChangeRequest,
        ttPartRequest,
        // Names the life cycle aspect uses: the tasks (requests) of a vault revision.
        TASK_TYPE_REVISIONVAULT = ttLyfeCycleChangeRequest,
    }

    public enum TTaskUserActionType
    {
        uatUnknow,
        uatDirectChangeTransition,
        uatCreateTask,
        uatApproveRejectTask,
        uatCancelTask,
        uatDeleteTask,
        uatNoActions,
        uatRemind,
        // Names the callers use for these members.
        uattStart,
        uattApprove,
        uattDeny,
        TASK_USER_ACTION_TYPE_CHANGE_LIFECYCLE_STATE = uatDirectChangeTransition,
        TASK_USER_ACTION_TYPE_CREATE_TASK = uatCreateTask,
        TASK_USER_ACTION_TYPE_PROCESS_TASK = uatApproveRejectTask,
        TASK_USER_ACTION_TYPE_CANCEL_TASK = uatCancelTask,
    }

    public enum TULB_LifeCycleManagement
    {
        eLifeCycleManagement_Simple,
        eLifeCycleManagement_Structured,
    }

    public enum TULB_ReleasedFileType
    {
        eReleasedFileType_Design,
        eReleasedFileType_Released,
        eReleasedFileType_BOM,
        eReleasedFileType_Images,
        // Names the callers use for these members.
        eftPrimaryFile = 4,
        ulbFT_Latest = 5,
        eULB_InitialFile = 6,
        ConnectedPdfFileType = 7,
    }

    public enum TBrowseItemsOption
    {
        eBrowseItemsOption_RevisionMandatory,
        eBrowseItemsOption_ShowItemsOnly,
        eBrowseItemsOption_ExcludePlannedRevisions,
        eBrowseItemsOption_PlannedRevisionsOnly,
        eBrowseItemsOption_AllowEditing,
        eBrowseItemsOption_AllowVaultChange,
        eBrowseItemsOption_SimpleMode,
    }

    public enum TEDMS_GetOption
    {
        eGetOption_GetAllItemRevisions,
        eGetOption_GetEffectiveItemRevision,
        eGetOption_GetStateChanges,
        eGetOption_ExcludeParameters,
        eGetOption_IncludeHiddenRevisions,
        // Names the callers use for these members.
        cwcgo_Refresh,
        cwcgo_SkipUnknownLogin,
        GetOption_IncludeAttachments,
        GetOption_IncludeChildren,
        eDGO_Nothing,
        eDGO_RetrieveShareGroupPermissions,
    }

    public enum TEDMS_VaultFlag
    {
        edmsWait,
        edmsForceRefresh,
        edmsRefreshAfterAddUpdate,
        edmsShowDialog,
        // Names the callers use for these members.
        VaultFlag_WaitForever = edmsWait,
        eTEDMS_VaultGetByGUID = 4,
        vfCompleteBrowse = 5,
        eEDMS_VaultFlagNone = 6,
        cwcLogin = 7,
        cwcSkipRefreshLogin = 8,
        cwcSynchronous = 9,
        EDMS_VAULT_NO_ACTIVITY_LOG = 10,
        EDMVF_RESERVED1,
        IDM_VLT_FORCE_REQUEST,
        CONSTRUCTOR_CAN_THROW_EXCEPTIONS,
        EDMS_VAULT_FLAG_PROMPT,
        EDMS_VAULT_FLAG_INCLUDE_FILES,
        EDMS_VAULT_FLAG_INCLUDE_REFERENCES,
        eDVF_DisableCallbackWhenHandlePumped,
    }

    public enum TEDMS_InUseUserAction
    {
    }

    public enum TManagedProjectSource
    {
    }

    public delegate void TAFSManagerEvent();

    public delegate void TComletedEvent(string AFileName);

    public delegate void TEDMSConnectivityMonitorConnectionChanged(bool AConnected);

    public delegate void TEDMS_InUseDocumentStateChangedHandler(IEDMS_InUseDocumentState AInUseDocumentState);

    public delegate void TExporterGetGridDataSourceHandler(out string AErorMessage, TExporterProcessGridDataSourceHandlerMethod ACallback);

    public delegate void TUpdateProgressEvent(int ATotal, int ACurrent, ref bool ACanceled, ref string AMessage);

    /// <summary>
    /// Packed set of TTaskUserActionType members.
    /// </summary>
    public struct TTaskUserActionTypes
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TTaskUserActionTypes(params TTaskUserActionType[] values)
        {
            RawData = Basic.SetConverter<TTaskUserActionType>.SetToByteArray(values);
        }

        public bool ContainsValue(TTaskUserActionType value)
        {
            return Basic.SetConverter<TTaskUserActionType>.ContainsValue((byte)value, RawData);
        }
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_AFSManager
    {
        void AddNewWorkspace();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsWorkspace(Rt_EDMS.IEDMS_Vault argEvs);
        RT_CommonInterfaces.IInterfaces GetOnPremServers();
        RT_CommonInterfaces.IInterfaces GetWorkspaces();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("765ECD75-05A5-434B-A680-D5B27BBB74A2")]
    public interface IEDMS_CommentsService
    {
        Rt_EDMS.IEDMS_CommentsServicePreferences Preferences();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B847AAF8-1B89-4857-8490-C78D0ED88092")]
    public interface IEDMS_CommentsServicePreferences
    {
        int SchCommentThreadColorSetCount();
    }

    /// <summary>The server's event channels: clients register a channel and post events (JSON texts) to it.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_EventDeliveryService
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool RegisterEventChannel([MarshalAs(UnmanagedType.BStr)] string argChannelName, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
        [return: MarshalAs(UnmanagedType.I1)]
        bool PostEvents([MarshalAs(UnmanagedType.BStr)] string argChannelName, RT_CommonInterfaces.IStrings argEvents, int argFlags, [MarshalAs(UnmanagedType.BStr)] out string argErrorMsg);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DD83E9E5-B42B-4349-87F5-39540B0D1F2E")]
    public interface IEDMS_DXPServerManager
    {
        /// <summary>The server's event delivery service; null when the server has none.</summary>
        Rt_EDMS.IEDMS_EventDeliveryService GetEDS();
        Rt_EDMS.IEDMS_CommentsService GetCommentsService();
        Rt_EDMS.IEDMS_TaskService GetTaskService();
        IEDMS_ConfigManager GetConfigManager();
        Rt_EDMS.IEDMS_ConnectivityMonitor GetConnectivityMonitor();
        Rt_EDMS.IEDMS_DiscoveryServiceManager GetDiscoveryService();
        Rt_EDMS.IEDMS_Vault GetEnterpriseVault();
        Rt_EDMS.IEDMS_CommentsService GetOrCreateCustomCommentsService([MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argEmpty_);
        IEDMS_ServersSettings GetServersSettings();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionID();
        Rt_EDMS.IEDMS_SettingsService GetSettingsService();
        Rt_EDMS.IEDM_ShareManager GetShareManager();
        Rt_EDMS.IEDMS_DXPServerUserInfo GetUserInfo();
        [return: MarshalAs(UnmanagedType.I1)]
        bool LoginWithUI([MarshalAs(UnmanagedType.BStr)] string argEmpty);
        [return: MarshalAs(UnmanagedType.I1)]
        bool LoginWithWorkspace([MarshalAs(UnmanagedType.BStr)] string argWorkspaceUrl);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RefreshSession();
        /// <summary>Text messages the server pushes to the signed-in client go to each handler registered here.</summary>
        void RegisterTextMessageHandler(Rt_EDMS.IEDMS_TextMessageHandler argHandler);
        /// <summary>The saved searches (search templates) of the signed-in workspace; null when it keeps none.</summary>
        Rt_EDMS.IEDMS_SearchTemplatesService GetSearchTemplatesService();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_TextMessageHandler
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleMessage([In, MarshalAs(UnmanagedType.BStr)] string msg);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_UserWorkspaceInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHostingUrl();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSpaceSubscriptionGuid();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("04E5E173-5320-472C-A8ED-06AFD9652916")]
    public interface IEDMS_VaultFileCache
    {
        Rt_EDMS.IEDM_AsyncFileResult GetCachedFilesForItemRevision(Rt_EDMS.IEDMS_Vault argVault, [MarshalAs(UnmanagedType.BStr)] string argP, Rt_EDMS.TEDMS_VaultFlags argF, Rt_EDMS.IEDM_AsyncCallback argC, Rt_EDMS.IEDM_AsyncContext argN);
        Rt_EDMS.IULB_CachedFilesPathResult GetItemRevisionCachedFilesPath(Rt_EDMS.IEDMS_Vault argVault, Rt_EDMS.IULB_ItemRevision argItem, Rt_EDMS.TULB_ReleasedFileType argFileType);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRevisionDirectoryExists([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argValue1);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_ReleaseEntityData
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemGUID();
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetItemHRID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetFolderGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetComment([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetLifeCycleDefinitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetRevisionNamingSchemeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetEntity([MarshalAs(UnmanagedType.IUnknown)] object argEntity);
        void SetParameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    public enum TEDMS_FolderAccessMode
    {
        eamSharedAccess = 0,
    }

    public enum TEDMS_FolderPermissions
    {
        efpEngineeringTeam = 0,
    }

    public enum TEDM_SpecialString
    {
        DESIGN_PCB_CONFIG_RELEASE_BOM_FOLDER_REVISION_NUMBER = 0,
        DESIGN_PCB_CONFIG_RELEASE_BOM_FOLDER_REVISION_NUMBER_DATE_REVISED = 1,
        DESIGN_PCB_CONFIG_RELEASE_BOM_REVISION_NUMBER = 2,
        DESIGN_PCB_CONFIG_RELEASE_BOM_REVISION_NUMBER_DATE_REVISED = 3,
        DESIGN_PCB_CONFIG_RELEASE_DATE_TIME_LAST_REVISED = 4,
        DESIGN_PCB_CONFIG_RELEASE_DATE_TIME_RELEASED = 5,
        DESIGN_PCB_CONFIG_REVISION_RELEASED_FILENAME = 6,
        DESIGN_PCB_CONFIG_REVISION_RELEASED_REMOVABLE_DRIVES = 7,
        kEDM_SS_ItemHRID = 8,
        kEDM_SS_RevisionHRID = 9,
        kEDM_SS_RevisionId = 10,
        kEDM_SS_RevisionIdMajor = 11,
        kEDM_SS_RevisionIdMajorMinor = 12,
        kEDM_SS_RevisionIdMinor = 13,
        kEDM_SS_RevisionIdMinorSubMinor = 14,
        kEDM_SS_RevisionIdSubMinor = 15,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F3039BE1-9DC8-4FB0-857F-1CB983AB5764")]
    public interface IEDMS_DXPServerUserInfo
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool FeatureAllowed([MarshalAs(UnmanagedType.BStr)] string argValue0);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPassword();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDomain();
        [return: MarshalAs(UnmanagedType.I1)]
        bool StrictFeatureAllowed([MarshalAs(UnmanagedType.BStr)] string argValue0);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_VaultStatistic
    {
        void SendTypedStatisticUseItemRevision([MarshalAs(UnmanagedType.BStr)] string argItemRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argType);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_ShareManager
    {
        Rt_EDMS.IEDM_Users2Result SearchUsersAsync([MarshalAs(UnmanagedType.BStr)] string argQuery, [MarshalAs(UnmanagedType.I1)] bool argSearchInOrganization, int argMaximumCount, Rt_EDMS.IEDM_AsyncCallback argCallback, Rt_EDMS.IEDM_AsyncContext argContext);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubjectGUIDByOriginalGUIDWithError([MarshalAs(UnmanagedType.BStr)] string argSession, [MarshalAs(UnmanagedType.BStr)] string argOriginalGuid, [MarshalAs(UnmanagedType.BStr)] out string argErrorCode, [MarshalAs(UnmanagedType.BStr)] out string argErrorMessage);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTokenByAccessLevelWithError([MarshalAs(UnmanagedType.BStr)] string argSession, [MarshalAs(UnmanagedType.BStr)] string argServerId, [MarshalAs(UnmanagedType.BStr)] string argSubjectId, int argAccessLevel, [MarshalAs(UnmanagedType.BStr)] out string argErrorCode, [MarshalAs(UnmanagedType.BStr)] out string argErrorMessage);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTokenByAccessLevel([MarshalAs(UnmanagedType.BStr)] string argSession, [MarshalAs(UnmanagedType.BStr)] string argServerId, [MarshalAs(UnmanagedType.BStr)] string argSubjectId, int argAccessLevel);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetServiceURL([MarshalAs(UnmanagedType.BStr)] string argServerId, [MarshalAs(UnmanagedType.BStr)] string argServiceName);
    }

    /// <summary>Kinds of configuration items a workspace holds for its users (templates of each kind, layer stacks).</summary>
    public enum TConfigItemType
    {
        CI_Template,
        CI_SheetSchematic,
        ConfigItemType_BOMTemplate,
        ltBSLayerStack
    }

    /// <summary>One configuration item: the revision it points to.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_ConfigurationItem
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string RevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string RevisionHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string Description();
        IULB_ItemRevision ItemRevision();
        void SetItemRevision(IULB_ItemRevision argRevision);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDMS_ConfigManager
    {
        RT_CommonInterfaces.IInterfaces ConfigurationItemList(TConfigItemType argItemType);
        void ConfigurationInvalidateItems(TConfigItemType argItemType);
    }
}
