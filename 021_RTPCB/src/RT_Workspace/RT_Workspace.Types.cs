using System;
using System.Runtime.InteropServices;

// Host types of RT_Workspace that the parts refer to; members are those the code calls.
namespace RT_Workspace
{
    /// <summary>
    /// Base of every design object of the workspace (documents, projects, nets, components, ...).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDMObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullCrossProbeString();
        int DM_ImageIndex();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredObject();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LongDescriptorString();
        RT_Workspace.TWorkspaceObjectId DM_ObjectKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectKindString();
        RT_Workspace.IDocument DM_OwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentFullPath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentName();
        int DM_ParameterCount();
        RT_Workspace.IParameter DM_Parameters(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PrimaryCrossProbeString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocument : IDMObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDDMObject();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_OpenAndFocusDocument();
        RT_Workspace.IDocumentAnnotationOptions DM_AnnotationOptions();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsDeviceSheet();
        int DM_ChannelIndex();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_Compile();
        int DM_ComponentCount();
        RT_Workspace.IComponent DM_Components(int argIndex);
        int DM_CurrentInstanceNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DocumentID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_DocumentIsLoaded();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DocumentKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullPath();
        int DM_HarnessNetCount();
        RT_Workspace.INet DM_HarnessNets(int argIndex);
        int DM_IndentLevel();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_LoadDocument();
        RT_Workspace.IDocument DM_LogicalDocument();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_NeedsScrapCompile();
        int DM_NetCount();
        RT_Workspace.INet DM_Nets(int argIndex);
        RT_Workspace.TWorkspaceObjectId DM_ObjectKind();
        int DM_ParameterCount();
        RT_Workspace.IParameter DM_Parameters(int argIndex);
        int DM_PartCount();
        RT_Workspace.IPart DM_Parts(int argIndex);
        RT_Workspace.IDocument DM_PhysicalDocument(int argIndex);
        int DM_PhysicalDocumentCount();
        RT_Workspace.IDocument DM_PhysicalDocumentParent();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PhysicalInstanceName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PhysicalInstancePath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PhysicalRoomName();
        RT_Workspace.IProject DM_Project();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_ScrapCompile([MarshalAs(UnmanagedType.I1)] bool argForceCompile);
        RT_ClientServerInterface.IServerDocument DM_ServerDocument();
        int DM_SheetSymbolCount();
        RT_Workspace.ISheetSymbol DM_SheetSymbols(int argIndex);
        void DM_UpdateDateModified();
        int DM_ChildDocumentCount();
        RT_Workspace.IDocument DM_ChildDocuments(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectRevisionId();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProject : IDMObject
    {
        void DM_ProjectStructureChanged();
        void DM_ClearSchematicObjectsErrorFields([MarshalAs(UnmanagedType.BStr)] string documentHandle);
        void DM_UpdateSchObjectErrorFields([MarshalAs(UnmanagedType.BStr)] string schHandle, TErrorKind errorKind,
            RT_ClientServerInterface.TErrorLevel errorLevel, [MarshalAs(UnmanagedType.I1)] bool isSuppressed);
        RT_Workspace.INetInfo DM_NetInfoByName([MarshalAs(UnmanagedType.BStr)] string argNetName);
        void DM_AddControlPanel([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void DM_AddGeneratedDocument([MarshalAs(UnmanagedType.BStr)] string argFileName);
        void DM_AddOrSetUniqueIdMapping([MarshalAs(UnmanagedType.BStr)] string argSchHandle, [MarshalAs(UnmanagedType.BStr)] string argUniqueIdMappingValue);
        void DM_AddSourceDocument([MarshalAs(UnmanagedType.BStr)] string argConfigPath);
        void DM_AddSubManagedProject([MarshalAs(UnmanagedType.BStr)] string argProjectGuid, [MarshalAs(UnmanagedType.BStr)] string argRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argLocalPath);
        void DM_BeginUpdate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ChannelDesignatorFormat();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ChannelRoomLevelSeperator();
        RT_Workspace.TChannelRoomNamingStyle DM_ChannelRoomNamingStyle();
        void DM_ClearViolations();
        void DM_Compile();
        RT_Workspace.IProjectVariant DM_CurrentProjectVariant();
        Rt_UnifiedDataModel.IUnifiedDataModel DM_DataModel();
        int DM_DeviceSheetFolderCount();
        RT_Workspace.IDeviceSheetFolder DM_DeviceSheetFolders(int argIndex);
        void DM_DeviceSheetRemoved([MarshalAs(UnmanagedType.BStr)] string argFilePath);
        RT_Workspace.IDocumentClassGenerationOptions DM_DocumentClassGenerationOptions([MarshalAs(UnmanagedType.BStr)] string argDocumentPath);
        RT_Workspace.IDocument DM_DocumentFlattened();
        void DM_EndUpdate();
        RT_ClientServerInterface.TErrorLevel DM_ErrorLevels(RT_Workspace.TErrorKind argErrorKind);
        void DM_FixDesignatorAnnotationAfterUniqueIdChange([MarshalAs(UnmanagedType.BStr)] string argOldUniqueId, [MarshalAs(UnmanagedType.BStr)] string argNewUniqueId, [MarshalAs(UnmanagedType.BStr)] string argLogicalDesignator, [MarshalAs(UnmanagedType.I1)] bool argRemoveOriginal);
        void DM_FixSheetNumberAnnotationAfterUniqueIdChange([MarshalAs(UnmanagedType.BStr)] string argOldUniqueId, [MarshalAs(UnmanagedType.BStr)] string argNewUniqueId, [MarshalAs(UnmanagedType.BStr)] string argDocumentFileName, [MarshalAs(UnmanagedType.I1)] bool argRemoveOriginal);
        void DM_FixVariationAfterUniqueIdChange([MarshalAs(UnmanagedType.BStr)] string argOldUniqueId, [MarshalAs(UnmanagedType.BStr)] string argNewUniqueId, [MarshalAs(UnmanagedType.BStr)] string argPhysicalDesignator, object argUniqueId, [MarshalAs(UnmanagedType.I1)] bool argRemoveOriginal);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetAllowPortNetNames();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetAllowSheetEntryNetNames();
        RT_Workspace.IAnnotationManager DM_GetAnnotationManager();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetAppendSheetNumberToLocalNets();
        RT_Workspace.IVaultConfiguration DM_GetDefaultConfiguration();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetDefaultConfigurationName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetDefaultPcbType();
        RT_Workspace.IDocument DM_GetDocumentByDocumentId([MarshalAs(UnmanagedType.BStr)] string argSourceParentId);
        RT_Workspace.IDocument DM_GetDocumentFromPath([MarshalAs(UnmanagedType.BStr)] string argValue0);
        RT_Workspace.IDocument DM_GetOriginalDocumentFromPath([MarshalAs(UnmanagedType.BStr)] string argDocumentPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetOutputPath();
        RT_Workspace.IProjectClassGenerationOptions DM_GetProjectClassGenerationOptions();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetTimeStampedOutputFolder();
        RT_Workspace.IDocumentStructure DM_GetTopLevelDocumentStructure();
        RT_VcsInterfaces.IVcsProject DM_GetVCSProject();
        RT_Workspace.TFlattenMode DM_HierarchyMode();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_InCompilation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_InitializeLogFolderPath();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsManagedDocument(RT_Workspace.IDocument argDocument);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsSharedWithMe();
        void DM_LoadAllLogicalDocuments();
        int DM_LogicalDocumentCount();
        RT_Workspace.IDocument DM_LogicalDocuments(int argI);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_LogicalDocumentsIsDeviceSheet(RT_Workspace.IDocument argDocument);
        int DM_ManagedParameterCount();
        RT_Workspace.IParameter DM_ManagedParameters(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ManagedProjectGUID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_NeedsCompile();
        RT_Workspace.TWorkspaceObjectId DM_ObjectKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ObjectKindString();
        int DM_ParameterCount();
        RT_Workspace.IParameter DM_Parameters(int argI);
        int DM_PhysicalDocumentCount();
        RT_Workspace.IDocument DM_PhysicalDocuments(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ProjectFileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ProjectFullPath();
        int DM_ProjectVariantCount();
        RT_Workspace.IProjectVariant DM_ProjectVariants(int argIndex);
        void DM_RemoveSourceDocument([MarshalAs(UnmanagedType.BStr)] string argValue0);
        RT_Workspace.IProjectVariant DM_AddProjectVariant();
        void DM_RemoveProjectVariant(int argIndex);
        void DM_RemoveSubManagedProject([MarshalAs(UnmanagedType.BStr)] string argProjectGuid, [MarshalAs(UnmanagedType.BStr)] string argRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argLocalPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_ReportSuppressedErrorsInMessages();
        void DM_SetAsCurrentProject();
        void DM_SetNetColorByName([MarshalAs(UnmanagedType.BStr)] string argNetName, uint argColor);
        RT_Workspace.IDocument DM_TopLevelLogicalDocument();
        Rt_EDMS.IEDMS_Vault DM_Vault();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VaultGUID();
        RT_Workspace.IVirtualParametersManager DM_GetVirtualParametersManager();
        void DM_SetCurrentProjectVariantSilent(RT_Workspace.IProjectVariant argProjectVariant);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWorkspace
    {
        void DM_ShowMessageView();
        void DM_SetNavigationZoomPrecision(int argValue);
        RT_ClientServerInterface.IDXPMessagesManager DM_MessagesManager();
        void DM_PromptForDefaultPcbType([MarshalAs(UnmanagedType.BStr)] ref string argDefaultPcbType);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_CheckoutManagedProject([MarshalAs(UnmanagedType.BStr)] string argManagedProjectGuid, [MarshalAs(UnmanagedType.BStr)] string argAssemblyRevisionGuid, [MarshalAs(UnmanagedType.BStr)] out string argManagedProjectPath);
        void DM_CloseProject([MarshalAs(UnmanagedType.BStr)] string argSourceAbsolutePath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CreateNewDocumentWithoutUsingTemplate([MarshalAs(UnmanagedType.BStr)] string argPinInfoDocKind);
        RT_Workspace.IDocument DM_FocusedDocument();
        RT_Workspace.IProject DM_FocusedProject();
        RT_Workspace.IProject DM_FreeDocumentsProject();
        rt_basic.IInterfaceList DM_GetAssemblyRevisions([MarshalAs(UnmanagedType.BStr)] string argProjectGuid);
        RT_Workspace.IProject DM_GetCurrentProject();
        RT_Workspace.IDocument DM_GetDocumentFromPath([MarshalAs(UnmanagedType.BStr)] string argDocName);
        RT_ProjectDialogs.IProjectDialogsFactory DM_GetProjectDialogsFactory();
        RT_Workspace.IProject DM_GetProjectFromPath([MarshalAs(UnmanagedType.BStr)] string argFullPath);
        RT_Workspace.IProject Internal_DM_FocusedProject();
        void Internal_DM_OpenProject([MarshalAs(UnmanagedType.BStr)] string argFullPath, [MarshalAs(UnmanagedType.I1)] bool argShow);
        int DM_NavigationZoomPrecision();
        RT_Workspace.IProject DM_OpenProject([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.I1)] bool argValue1);
        RT_Workspace.IWorkspacePreferences DM_Preferences();
        int DM_ProjectCount();
        RT_Workspace.IProject DM_Projects(int argIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_SelectManagedProject([MarshalAs(UnmanagedType.BStr)] out string argManagedProjectGuid, [MarshalAs(UnmanagedType.BStr)] out string argManagedProjectName, [MarshalAs(UnmanagedType.BStr)] out string argManagedProjectType, out rt_basic.IInterfaceList argAssemblyRevisions);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentImplementation : IDMObject
    {
        int DM_DatafileCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DatafileKind(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DatafileLocation(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Description();
        RT_Workspace.IParameter DM_GetParameterByName([MarshalAs(UnmanagedType.BStr)] string argParameterName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsCurrent();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ModelName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ModelType();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_OwnerDocumentFullPath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PortMap();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();
        void DM_SetDatafileLocation(int argIndex, [MarshalAs(UnmanagedType.BStr)] string argLocation);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectClass : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectClassCluster : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDatabaseLibDocument : IDocument, IDMObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetKeyField([MarshalAs(UnmanagedType.I1)] bool argUseDefault, int argIndex, int argKey);
        int GetKeyFieldCount(object argIndex);
        int GetTableIndex([MarshalAs(UnmanagedType.BStr)] string argValue0);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConfiguration : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConfigurationReleaseManager
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPublisher : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentLibraryLink : IDMObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DatabaseTableName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DesignItemID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsCompatibleFootprint([MarshalAs(UnmanagedType.BStr)] string argFootprint);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsLinkedToVault();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsSameFootprint();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsValid();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_RevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SourceLibraryName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SymbolReference();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_UseDBTableName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_UseLibraryName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VaultGUID();
        RT_Library.TLibIdentifierKind DM_LibIdentifierKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_LibraryIdentifier();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Footprint();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectsProviderSetter
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConstraintGroup : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("449C3828-0A10-40A8-8C75-B2BDED6E0343")]
    public interface IOptionsStorage
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICrossSheet : IDMObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CrossSheetText();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILine : IDMObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsInferredFromHarness();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_SchHandle();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentVariation : IDMObject
    {
        RT_Workspace.IComponentLibraryLink DM_AlternateLibraryLink();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CalculatedAlternatePart(RT_Workspace.IComponent argComponent);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_EditAlternateLibraryLink(SCHInterfaces.ISchComponent argSchComponent);
        RT_Workspace.IParameterVariation DM_FindParameterVariation([MarshalAs(UnmanagedType.BStr)] string argValue0);
        RT_Workspace.IProjectVariant DM_ProjectVariant();
        void DM_SetPhysicalDesignator([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void DM_SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void DM_SetVariationKind(object argEVariationKind_Alternate);
        int DM_VariationCount();
        RT_Workspace.TVariationKind DM_VariationKind();
        RT_Workspace.IParameterVariation DM_Variations(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_AlternatePart();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_PhysicalDesignator();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_UniqueId();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignal : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalLink : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalNode : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOutputMedium : IDMObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInstancesFactory
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignatorRecord
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLogicalDesignator();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPhysicalDesignator();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPhysicalDesignatorLocked();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOutputRunner
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChangeManager
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProjectVariant : IDMObject
    {
        RT_Workspace.IComponentVariation DM_AddComponentVariation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_Description();
        void DM_SetDescription([MarshalAs(UnmanagedType.BStr)] string argDescription);
        RT_Workspace.IComponentVariation DM_FindComponentVariationByUniqueId([MarshalAs(UnmanagedType.BStr)] string argValue0);
        int DM_ParameterCount();
        RT_Workspace.IParameter DM_Parameters(int argIndex);
        void DM_RemoveComponentVariation(int argComponentVariation);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_UniqueId();
        int DM_VariationCount();
        RT_Workspace.IComponentVariation DM_Variations(int argI);
    }

    /// <summary>
    /// Parameter names shared by the workspace interfaces (imported with using static).
    /// </summary>
    public static class Parameters
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentAnnotationOptions
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentClassGenerationOptions
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCompClassAutoEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCompClassAutoRoomEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetGenerateClassCluster();
        TDocAutoNetClassScope GetNetClassAutoScope();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentStructure
    {
        RT_Workspace.IDocument DM_GetDocument();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProjectClassGenerationOptions
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCompClassManualEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCompClassManualRoomEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetNetClassAutoBusEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetNetClassAutoCompEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetNetClassAutoNamedHarnessEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetNetClassManualEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetNetClassSeparateForBusSections();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalHarnessProject
    {
        RT_Workspace.IHarnessDefinitionList DM_GetHarnessDefinitionList();
    }

    public enum THierarchyMode
    {
    }

    /// <summary>
    /// One harness type of a project: its ID and its entries.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHarnessDefinition
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetState_Entry(int argI);
        int DM_GetState_EntryCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetState_HarnessID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHarnessDefinitionList
    {
        int DM_GetState_HarnessDefinitionCount();
        RT_Workspace.IHarnessDefinition DM_GetState_HarnessDefinition_ByIndex(int argI);
        RT_Workspace.IHarnessDefinition DM_GetState_HarnessDefinition_ByType([MarshalAs(UnmanagedType.BStr)] string argHarnessType);
        void DM_LoadHarnessDefinitions();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWorkspaceHelper
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProjectParameter
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValue();
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetValue([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    /// <summary>
    /// A project that edits parameter and component variations for a physical sheet in a form.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProjectProperties
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_RunComponentVariationForm(Rt_Schematic.ISch_Component argComponent, [MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_RunParameterVariationForm(Rt_Schematic.ISch_Parameter argParameter, [MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetNetlistSinglePinNets();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetNameNetsHierarchically();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetPowerPortNamesTakePriority();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_GetAutoSheetNumbering();
        RT_ClientServerInterface.TErrorLevel DM_ErrorLevelsForConnections(TConnectionCode argRow, TConnectionCode argColumn);
    }
}

namespace RT_Workspace
{
    /// <summary>COM entry the host creates to get the template manager.</summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITemplateManagerFactory
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ITemplateManager CreateTemplateManager();
    }

    /// <summary>The template manager's page in the host preferences.</summary>
    public interface ITemplateManagerOptions
    {
        RT_ClientServerInterface.IOptionsPage GetOptionsPage();
    }
}

namespace RT_Workspace
{
    /// <summary>A document that highlights (cross-probes) the design objects registered between HL_Begin and HL_End.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHighlightedDocument
    {
        void HL_Begin();
        void HL_End();
        void HL_Perform();
        void HL_HighlightMethod_Add(THighlightMethod argHighlightMethod);
        void HL_HighlightMethod_Remove(THighlightMethod argHighlightMethod);
        void HL_HighlightMethod_Clear(THighlightMethod argHighlightMethod);
        bool HL_HighlightMethod_IsApplicable(THighlightMethod argHighlightMethod);
        void HL_Register_DMObject(IDMObject argnObject);
        void HL_Register_NetItem(INetItem argNetItem);
        void HL_Register_Net(INet argNet);
    }
}
