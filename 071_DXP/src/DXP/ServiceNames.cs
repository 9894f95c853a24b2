/*
 * Defines a fixed catalogue of string keys, one public const per service, interface or
 * notification kind. Code elsewhere can name a key through a compiler-checked identifier instead
 * of repeating the literal. The class holds no state and no methods. Every member is a
 * compile-time constant, so the C# compiler copies each value into any assembly that uses it. Each
 * identifier is its value with underscores dropped and "ServiceName" appended, so either form can
 * be worked out from the other. Nothing here registers, orders or validates the keys. The class
 * only gives each one a single spelling.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace DXP{
    /// <summary>
    /// Declared static, so it cannot be instantiated or subclassed, and every member is reached as
    /// ServiceNames plus the field name. C# const fields are implicitly static and cannot be
    /// assigned at run time. Reading one costs nothing beyond the literal itself. A changed value
    /// only reaches another assembly after that assembly is rebuilt. The compiler embeds the
    /// literal at each use site rather than reading this field when the program runs.
    /// </summary>
    public static class ServiceNames
    {
        /// <summary>
        /// Worked example of the naming rule: the value "SupportService" plus the suffix
        /// "ServiceName" gives SupportServiceServiceName, which is why Service appears twice. The
        /// same doubling happens wherever a value already ends in Service, as with
        /// EDMS_CommentsService, EDMS_TaskService and EDMS_SettingsService further down. Keep to
        /// this rule when adding a constant, so a reader can go from the value to the identifier
        /// and back without a lookup table.
        /// </summary>
        public const string SupportServiceServiceName = "SupportService";
        /// <summary>
        /// The DragDrop keys share a leading word but are separate strings. A StartsWith test on
        /// "DragDrop" would also catch DragDropVaultComponent and DragDropVaultObject, which are
        /// declared much further down. Only a whole-string comparison tells each of them apart.
        /// </summary>
        public const string DragDropObjectServiceName = "DragDropObject";
        public const string DragDropTargetServiceName = "DragDropTarget";
        public const string DragDropLibraryComponentServiceName = "DragDropLibraryComponent";
        public const string DragDropDeviceSheetServiceName = "DragDropDeviceSheet";
        /// <summary>
        /// DocDataItemDragDropInfo has DragDrop in the middle rather than at the start. It
        /// therefore falls outside a DragDrop prefix test even though it sits beside that group
        /// here.
        /// </summary>
        public const string DocDataItemDragDropInfoServiceName = "DocDataItemDragDropInfo";
        public const string ExternalFormServiceName = "ExternalForm";
        public const string ServerViewServiceName = "ServerView";
        public const string NavigationProviderServiceName = "NavigationProvider";
        /// <summary>
        /// Notification is a complete key on its own and also the opening of NotificationHandler
        /// and NotificationTransmiter. A StartsWith test using this value would match all three, so
        /// lookups need to compare whole strings.
        /// </summary>
        public const string NotificationServiceName = "Notification";
        public const string ExternalFormHolderServiceName = "ExternalFormHolder";
        public const string ServerDocumentServiceName = "ServerDocument";
        public const string ServerDocumentViewServiceName = "ServerDocumentView";
        public const string ServerModuleServiceName = "ServerModule";
        public const string CommandLauncherServiceName = "CommandLauncher";
        public const string ProcessControlServiceName = "ProcessControl";
        public const string FloatingWindowServiceName = "FloatingWindow";
        /// <summary>
        /// ProcessLauncherInfo is declared long before ProcessLauncher. Declaration order carries
        /// no meaning in this class, because nothing here iterates, indexes or counts the fields. A
        /// new constant can go anywhere without changing any other value.
        /// </summary>
        public const string ProcessLauncherInfoServiceName = "ProcessLauncherInfo";
        public const string GUIManagerServiceName = "GUIManager";
        public const string ServerProcessServiceName = "ServerProcess";
        public const string ServerRecordServiceName = "ServerRecord";
        public const string ServerWindowKindServiceName = "ServerWindowKind";
        public const string ServerPanelInfoServiceName = "ServerPanelInfo";
        public const string DocumentOptionsSetServiceName = "DocumentOptionsSet";
        public const string NavigationSystemServiceName = "NavigationSystem";
        public const string NotificationHandlerServiceName = "NotificationHandler";
        public const string TimerHandlerServiceName = "TimerHandler";
        public const string TimerManagerServiceName = "TimerManager";
        public const string OptionsReaderServiceName = "OptionsReader";
        public const string OptionsWriterServiceName = "OptionsWriter";
        public const string OptionsManagerServiceName = "OptionsManager";
        public const string LicenseManagerServiceName = "LicenseManager";
        public const string DynamicHelpManagerServiceName = "DynamicHelpManager";
        /// <summary>
        /// DXPMelnotroPortal and DataForMelnotroPortalNotification share the spelling Melnotro.
        /// Code that compares these keys must match that spelling letter for letter. Referring to
        /// the constant instead of retyping the literal keeps both sides in step.
        /// </summary>
        public const string DXPMelnotroPortalServiceName = "DXPMelnotroPortal";
        public const string PreviewImageServiceName = "PreviewImage";
        public const string DocumentPreviewManagerServiceName = "DocumentPreviewManager";
        public const string DocumentPreviewHintServiceName = "DocumentPreviewHint";
        public const string SaveLoadLayoutServiceName = "SaveLoadLayout";
        public const string SearchResultsServiceName = "SearchResults";
        public const string SearchProviderServiceName = "SearchProvider";
        public const string SearchManagerServiceName = "SearchManager";
        public const string DXPProjectServiceName = "DXPProject";
        /// <summary>
        /// Values that begin with DXP put no separator after the prefix, so DXPProject and
        /// DXPDocument are single words to any rule that splits on underscores.
        /// DXPServer_Notification further down is the one DXP key with an underscore. Such a rule
        /// would split it into DXPServer and Notification.
        /// </summary>
        public const string DXPDocumentServiceName = "DXPDocument";
        public const string OptionsStorageServiceName = "OptionsStorage";
        public const string DXPWorkspacePreferencesServiceName = "DXPWorkspacePreferences";
        public const string DocumentBackupsServiceName = "DocumentBackups";
        public const string LocalHistoryManagerServiceName = "LocalHistoryManager";
        public const string DXPMessageItemServiceName = "DXPMessageItem";
        public const string DXPMessagesManagerServiceName = "DXPMessagesManager";
        public const string DXPWorkSpaceServiceName = "DXPWorkSpace";
        public const string SceneManagerServiceName = "SceneManager";
        public const string DXPSplashServiceName = "DXPSplash";
        public const string ClientServiceName = "Client";
        public const string DocumentOptionsViewServiceName = "DocumentOptionsView";
        public const string CategorizedServerViewServiceName = "CategorizedServerView";
        public const string ToDoDocumentServiceName = "ToDoDocument";
        public const string ClipboardDocumentServiceName = "ClipboardDocument";
        public const string EmbeddableDocumentServiceName = "EmbeddableDocument";
        public const string EventNavigatedServiceName = "EventNavigated";
        public const string NavigatorServiceName = "Navigator";
        public const string BackForwardNavigatorServiceName = "BackForwardNavigator";
        public const string NavigateAttributesServiceName = "NavigateAttributes";
        public const string ExternalPaintServiceName = "ExternalPaint";
        public const string SupportExternalPaintServiceName = "SupportExternalPaint";
        public const string NavigatorViewServiceName = "NavigatorView";
        public const string ParametricViewServiceName = "ParametricView";
        public const string TranslationManagerServiceName = "TranslationManager";
        public const string PreviewableDocumentServiceName = "PreviewableDocument";
        public const string ProcessLauncherServiceName = "ProcessLauncher";
        public const string ServerSecurityServiceName = "ServerSecurity";
        /// <summary>
        /// Strings, WideStrings and Integers are three distinct keys. Strings is also the tail of
        /// WideStrings, so an EndsWith("Strings") test would take both. An exact comparison takes
        /// only the one asked for.
        /// </summary>
        public const string StringsServiceName = "Strings";
        public const string OptionsFormDataManagerServiceName = "OptionsFormDataManager";
        public const string OptionsPageServiceName = "OptionsPage";
        public const string ServerOptionsServiceName = "ServerOptions";
        public const string HTMLViewExternalFormServiceName = "HTMLViewExternalForm";
        public const string SceneViewServiceName = "SceneView";
        public const string NavigationDocumentServiceName = "NavigationDocument";
        public const string DXPSVNDatabaseLibDocumentServiceName = "DXPSVNDatabaseLibDocument";
        public const string ThreadSynchronizeServiceName = "ThreadSynchronize";
        public const string SceneServiceName = "Scene";
        public const string DragDropVaultComponentServiceName = "DragDropVaultComponent";
        /// <summary>
        /// The DataFor keys declared here continue with DataForProjectReleaseNotification and
        /// DataForEDM_UserLoggedInNotification much further down, so the family is not contiguous.
        /// Code that needs every one of them must name each constant rather than rely on where it
        /// sits.
        /// </summary>
        public const string DataForDocumentNotificationServiceName = "DataForDocumentNotification";
        public const string DataForModuleNotificationServiceName = "DataForModuleNotification";
        public const string DataForMelnotroPortalNotificationServiceName = "DataForMelnotroPortalNotification";
        public const string DataForDragDropNotificationServiceName = "DataForDragDropNotification";
        public const string DataForVCSNotificationServiceName = "DataForVCSNotification";
        /// <summary>
        /// DataForDocumentRequest ends in Request, not Notification. A suffix test on Notification
        /// would leave it out even though it shares the DataFor opening with its neighbours.
        /// </summary>
        public const string DataForDocumentRequestServiceName = "DataForDocumentRequest";
        public const string DataForSoftDesignNotificationServiceName = "DataForSoftDesignNotification";
        public const string DataForWaveSimNotificationServiceName = "DataForWaveSimNotification";
        /// <summary>
        /// Worked example of an underscore kept in the value but dropped from the identifier. The
        /// value is "DataForEDM_Notification" and the identifier is
        /// DataForEDMNotificationServiceName. Rebuilding the string from the identifier by removing
        /// "ServiceName" gives "DataForEDMNotification", which does not equal the value. Only the
        /// value is the key.
        /// </summary>
        public const string DataForEDMNotificationServiceName = "DataForEDM_Notification";
        /// <summary>
        /// DataForNexusNotificationWithInterface ends in WithInterface. A suffix test on
        /// Notification misses it, while a Contains test on Notification still finds it.
        /// </summary>
        public const string DataForNexusNotificationWithInterfaceServiceName = "DataForNexusNotificationWithInterface";
        /// <summary>
        /// ClientAPI_Interface keeps its underscore in the value, while the identifier
        /// ClientAPIInterfaceServiceName does not. The short key Client is also a prefix of this
        /// value, so a prefix match on "Client" would take both.
        /// </summary>
        public const string ClientAPIInterfaceServiceName = "ClientAPI_Interface";
        public const string DXPProductBrandingServiceName = "DXPProductBranding";
        public const string SecurityManagerServiceName = "SecurityManager";
        public const string ServerLicenseServiceName = "ServerLicense";
        public const string SecurityServerManagerServiceName = "SecurityServerManager";
        public const string SizedControlServiceName = "SizedControl";
        public const string RevisionsViewServiceName = "RevisionsView";
        public const string UndoRedoSupportServiceName = "UndoRedoSupport";
        public const string ServerModuleActionsSupportServiceName = "ServerModuleActionsSupport";
        public const string TextDocumentServiceName = "TextDocument";
        public const string VcsFileNamesServiceName = "VcsFileNames";
        /// <summary>
        /// VcsProvider is contained in both SVNVcsProvider and CloudVCSVcsProvider, and it is the
        /// tail of each. Only a whole-string comparison picks out the plain key. Vcs, VCS and SVN
        /// appear in different letter cases across these values. Under ordinal comparison,
        /// "VcsRepository" would not equal VCSRepository.
        /// </summary>
        public const string VcsProviderServiceName = "VcsProvider";
        public const string VcsDesignVaultServiceName = "VcsDesignVault";
        /// <summary>
        /// VcsDesignVault2 differs from VcsDesignVault only by its trailing digit. The shorter
        /// value is a prefix of the longer one, so the two keys must never be matched by prefix.
        /// </summary>
        public const string VcsDesignVault2ServiceName = "VcsDesignVault2";
        public const string VcsProjectServiceName = "VcsProject";
        public const string VcsBackgroundThreadServiceName = "VcsBackgroundThread";
        public const string VcsRevisionInfoServiceName = "VcsRevisionInfo";
        public const string VcsRevisionsServiceName = "VcsRevisions";
        public const string SVNConnectionStringServiceName = "SVNConnectionString";
        public const string SVNVcsProviderServiceName = "SVNVcsProvider";
        public const string VcsManagerServiceName = "VcsManager";
        /// <summary>
        /// From here most values carry an underscore after a short prefix such as EDM_, ULB_ or
        /// EDMS_, and the identifiers drop it. For example, EDM_Record becomes
        /// EDMRecordServiceName. The underscore is part of the key, so a hand-written "EDMRecord"
        /// would not equal this constant's value.
        /// </summary>
        public const string EDMObjectServiceName = "EDM_Object";
        public const string EDMRecordServiceName = "EDM_Record";
        public const string EDMResultServiceName = "EDM_Result";
        public const string EDMRecordResultServiceName = "EDM_RecordResult";
        public const string EDMParameterizedRecordServiceName = "EDM_ParameterizedRecord";
        public const string EDMShareableRecordServiceName = "EDM_ShareableRecord";
        /// <summary>
        /// Several EDM_Async values pair by name with a plain value, such as EDM_Result with
        /// EDM_AsyncResult, or EDM_SearchResult with EDM_AsyncSearchResult further down. To the
        /// compiler they are unrelated strings. This class contains no mapping from one member of a
        /// pair to the other.
        /// </summary>
        public const string EDMAsyncResultServiceName = "EDM_AsyncResult";
        public const string EDMAsyncBasicResultServiceName = "EDM_AsyncBasicResult";
        public const string EDMAsyncSimpleResultServiceName = "EDM_AsyncSimpleResult";
        public const string EDMParameterServiceName = "EDM_Parameter";
        public const string EDMRecordResultListServiceName = "EDM_RecordResultList";
        public const string EDMFileResultServiceName = "EDM_FileResult";
        public const string EDMScriptCommandResultServiceName = "EDM_ScriptCommandResult";
        public const string EDMScriptAtomicGroupResultServiceName = "EDM_ScriptAtomicGroupResult";
        public const string EDMScriptResultServiceName = "EDM_ScriptResult";
        public const string EDMSearchOptionsServiceName = "EDM_SearchOptions";
        public const string EDMSearchItemServiceName = "EDM_SearchItem";
        public const string EDMSearchResultServiceName = "EDM_SearchResult";
        public const string EDMParameterMetadataServiceName = "EDM_ParameterMetadata";
        public const string EDMParametersMetadataResultServiceName = "EDM_ParametersMetadataResult";
        public const string EDMSuggestionsResultServiceName = "EDM_SuggestionsResult";
        public const string EDMUserServiceName = "EDM_User";
        /// <summary>
        /// ULB_ keys come in singular and result forms, such as ULB_Folder and ULB_FoldersResult,
        /// or ULB_Item and ULB_ItemsResult. The plural is formed inside the string, so a result key
        /// cannot be built by appending Result to the singular. Each has to be referenced by its
        /// own constant.
        /// </summary>
        public const string ULBACLEntryServiceName = "ULB_ACLEntry";
        public const string ULBItemRevisionLinkServiceName = "ULB_ItemRevisionLink";
        public const string ULBFolderParameterServiceName = "ULB_FolderParameter";
        public const string ULBFolderServiceName = "ULB_Folder";
        public const string ULBItemRevisionServiceName = "ULB_ItemRevision";
        /// <summary>
        /// ULB_Item is a prefix of ULB_ItemRevision, ULB_ItemLink, ULB_ItemTag and their result
        /// keys. A StartsWith("ULB_Item") check would therefore match a dozen keys instead of one.
        /// </summary>
        public const string ULBItemServiceName = "ULB_Item";
        public const string ULBLifeCycleStateTransitionServiceName = "ULB_LifeCycleStateTransition";
        public const string ULBLifeCycleStateServiceName = "ULB_LifeCycleState";
        public const string ULBLifeCycleStageServiceName = "ULB_LifeCycleStage";
        public const string ULBLifeCycleDefinitionServiceName = "ULB_LifeCycleDefinition";
        public const string ULBLifeCycleStateChangeServiceName = "ULB_LifeCycleStateChange";
        public const string ULBRevisionNameLevelServiceName = "ULB_RevisionNameLevel";
        public const string ULBRevisionNamingSchemeServiceName = "ULB_RevisionNamingScheme";
        public const string ULBDataFileServiceName = "ULB_DataFile";
        public const string ULBDataFolderServiceName = "ULB_DataFolder";
        public const string ULBLanguageServiceName = "ULB_Language";
        public const string ULBContentTypeServiceName = "ULB_ContentType";
        public const string ULBItemLinkServiceName = "ULB_ItemLink";
        public const string ULBDataFoldersListServiceName = "ULB_DataFoldersList";
        public const string ULBFolderTypeServiceName = "ULB_FolderType";
        public const string ULBItemRevisionNodeServiceName = "ULB_ItemRevisionNode";
        public const string ULBMoveRecordServiceName = "ULB_MoveRecord";
        public const string EDMAsyncContextServiceName = "EDM_AsyncContext";
        public const string EDMAsyncCallbackServiceName = "EDM_AsyncCallback";
        public const string EDMAsyncResultListServiceName = "EDM_AsyncResultList";
        public const string EDMAsyncFileResultServiceName = "EDM_AsyncFileResult";
        public const string ULBFoldersResultServiceName = "ULB_FoldersResult";
        public const string ULBLifeCycleDefinitionsResultServiceName = "ULB_LifeCycleDefinitionsResult";
        public const string ULBLifeCycleStatesResultServiceName = "ULB_LifeCycleStatesResult";
        public const string ULBLifeCycleStateChangesResultServiceName = "ULB_LifeCycleStateChangesResult";
        public const string ULBLanguagesResultServiceName = "ULB_LanguagesResult";
        public const string ULBContentTypesResultServiceName = "ULB_ContentTypesResult";
        public const string ULBFolderTypesResultServiceName = "ULB_FolderTypesResult";
        public const string ULBDataFoldersResultServiceName = "ULB_DataFoldersResult";
        public const string ULBItemsResultServiceName = "ULB_ItemsResult";
        public const string ULBItemRevisionsResultServiceName = "ULB_ItemRevisionsResult";
        public const string ULBItemRevisionLinksResultServiceName = "ULB_ItemRevisionLinksResult";
        public const string ULBItemLinksResultServiceName = "ULB_ItemLinksResult";
        public const string ULBRevisionNamingSchemesResultServiceName = "ULB_RevisionNamingSchemesResult";
        public const string ULBItemRevisionNodesResultServiceName = "ULB_ItemRevisionNodesResult";
        public const string EDMAsyncScriptResultServiceName = "EDM_AsyncScriptResult";
        public const string EDMAsyncSearchResultServiceName = "EDM_AsyncSearchResult";
        public const string EDMAsyncSuggestionsResultServiceName = "EDM_AsyncSuggestionsResult";
        public const string EDMAsyncParametersMetadataResultServiceName = "EDM_AsyncParametersMetadataResult";
        public const string ULBACLEntriesResultServiceName = "ULB_ACLEntriesResult";
        public const string EDMUsersResultServiceName = "EDM_UsersResult";
        public const string EDMGroupsResultServiceName = "EDM_GroupsResult";
        public const string EDMScriptServiceName = "EDM_Script";
        /// <summary>
        /// EDMS_ values also begin with EDM, so a prefix test on "EDM" matches both families.
        /// "EDM_" matches only the EDM_ keys and "EDMS_" only these. EMDS_Attribute and
        /// EMDS_AttributeList further down begin with neither.
        /// </summary>
        public const string EDMSLicensesInfoServiceName = "EDMS_LicensesInfo";
        public const string EDMSVaultServiceName = "EDMS_Vault";
        public const string EDMSVaultManagerServiceName = "EDMS_VaultManager";
        public const string EDMSVaultFileCacheServiceName = "EDMS_VaultFileCache";
        public const string InterfaceListServiceName = "InterfaceList";
        /// <summary>
        /// EDesignData_ keys keep an underscore after the prefix. EDesignDataInterface,
        /// EDesignDataPanelView and EDesignDataCommands do not, so a StartsWith("EDesignData_")
        /// test would miss those three.
        /// </summary>
        public const string EDesignDataItemServiceName = "EDesignData_Item";
        public const string EDesignDataReleaseManagerServiceName = "EDesignData_ReleaseManager";
        public const string EDesignDataHWPartServiceName = "EDesignData_HWPart";
        public const string EDesignDataHWPartDocumentServiceName = "EDesignData_HWPartDocument";
        public const string EDesignDataPartChoiceListServiceName = "EDesignData_PartChoiceList";
        public const string EDesignDataPartChoiceListDocumentServiceName = "EDesignData_PartChoiceListDocument";
        public const string EDesignDataEventHandlerServiceName = "EDesignData_EventHandler";
        public const string EDesignDataGUIActionsServiceName = "EDesignData_GUIActions";
        public const string EDesignDataPreviewFrameServiceName = "EDesignData_PreviewFrame";
        public const string EDesignDataInterfaceServiceName = "EDesignDataInterface";
        /// <summary>
        /// EDMSItemEditorCommands has no underscore after EDMS. It falls outside an "EDMS_" prefix
        /// test, and its identifier is the value with only the suffix added.
        /// </summary>
        public const string EDMSItemEditorCommandsServiceName = "EDMSItemEditorCommands";
        public const string ReleasedItemDocumentServiceName = "ReleasedItemDocument";
        public const string PluginsRegistryItemServiceName = "PluginsRegistryItem";
        public const string PluginsRegistryServiceName = "PluginsRegistry";
        public const string ToolChainOptionsStorageServiceName = "ToolChainOptionsStorage";
        public const string EDMSConfigurationServiceName = "EDMS_Configuration";
        /// <summary>
        /// DMS_ConfigurationManager carries no leading E, unlike EDMS_Configuration and
        /// EDMS_ConfigurationItem. "DMS_Configuration" also occurs inside "EDMS_Configuration", so
        /// a Contains test on either would match across the two prefixes.
        /// </summary>
        public const string DMSConfigurationManagerServiceName = "DMS_ConfigurationManager";
        public const string EDMSDiscoveryServiceManagerServiceName = "EDMS_DiscoveryServiceManager";
        public const string EDMSConfigurationItemServiceName = "EDMS_ConfigurationItem";
        public const string ReadonlySupportDocumentServiceName = "ReadonlySupportDocument";
        public const string VaultPropertiesSupportDocumentServiceName = "VaultPropertiesSupportDocument";
        public const string EDMSCommentThreadHolderServiceName = "EDMS_CommentThreadHolder";
        public const string CommentedDocumentServiceName = "CommentedDocument";
        public const string ParametricViewRawServiceName = "ParametricViewRaw";
        public const string VcsBasedProjectCommandsServiceName = "VcsBasedProjectCommands";
        /// <summary>
        /// ULB_URLResult becomes ULBURLResultServiceName, running two all-capital words together in
        /// the identifier. The underscore in the value is the only separator between them.
        /// </summary>
        public const string ULBURLResultServiceName = "ULB_URLResult";
        public const string EDMItemsCountResultServiceName = "EDM_ItemsCountResult";
        public const string EDMSCommentThreadServiceName = "EDMS_CommentThread";
        public const string EDMSCommentsServiceServiceName = "EDMS_CommentsService";
        public const string EDMSDXPServerUserInfoServiceName = "EDMS_DXPServerUserInfo";
        public const string EDMSVCSManagerServiceName = "EDMS_VCSManager";
        public const string EDMSDXPServerManagerServiceName = "EDMS_DXPServerManager";
        public const string EDesignDataVcsBasedProjectActionsServiceName = "EDesignData_VcsBasedProjectActions";
        public const string MenuItemAdapterServiceName = "MenuItemAdapter";
        public const string EDesignDataVaultAspectItemsPopupServiceName = "EDesignData_VaultAspectItemsPopup";
        public const string PluginsPlatformVersionsServiceName = "PluginsPlatformVersions";
        public const string DXPMessageSubItemServiceName = "DXPMessageSubItem";
        public const string DXPMessageItemDetailsServiceName = "DXPMessageItemDetails";
        public const string ProductInfoServiceName = "ProductInfo";
        public const string WebBrowserNotificationServiceName = "WebBrowserNotification";
        /// <summary>
        /// DXPServer_Notification is the one DXP key with an underscore. Its identifier
        /// DXPServerNotificationServiceName matches the naming rule, but the value cannot be
        /// rebuilt from it without knowing where the underscore goes.
        /// </summary>
        public const string DXPServerNotificationServiceName = "DXPServer_Notification";
        public const string DXPExtensionManagerSettingsServiceName = "DXPExtensionManagerSettings";
        public const string DXPExtensionManagerServiceName = "DXPExtensionManager";
        public const string CloudVCSVcsProjectServiceName = "CloudVCSVcsProject";
        /// <summary>
        /// EDM_SearchCondition is a prefix of every EDM_SearchCondition key that follows. That
        /// includes EDM_SearchConditionRangeQuery, which is declared much later. A prefix test on
        /// this value covers the whole family, while an exact test takes only the base key.
        /// </summary>
        public const string EDMSearchConditionServiceName = "EDM_SearchCondition";
        public const string EDMSearchConditionTermServiceName = "EDM_SearchConditionTerm";
        public const string EDMSearchConditionStrictQueryServiceName = "EDM_SearchConditionStrictQuery";
        public const string EDMSearchConditionWildcardQueryServiceName = "EDM_SearchConditionWildcardQuery";
        public const string EDMSearchConditionBooleanQueryItemServiceName = "EDM_SearchConditionBooleanQueryItem";
        public const string EDMSearchConditionBooleanQueryServiceName = "EDM_SearchConditionBooleanQuery";
        /// <summary>
        /// The EDM_RawSearch keys, together with EDM_RawSearchBaseOptions and the
        /// EDM_RawSearchValuesFor keys declared further down, share that opening. The non-raw
        /// EDM_SearchOptions and EDM_SearchResult keys do not.
        /// </summary>
        public const string EDMRawSearchOptionsServiceName = "EDM_RawSearchOptions";
        public const string EDMRawSearchResultServiceName = "EDM_RawSearchResult";
        public const string EDMAsyncRawSearchResultServiceName = "EDM_AsyncRawSearchResult";
        public const string EDMSCommentServiceName = "EDMS_Comment";
        public const string EDMSCommentsServicePreferencesServiceName = "EDMS_CommentsServicePreferences";
        public const string EDMSManagedProjectSharingServiceName = "EDMS_ManagedProjectSharing";
        public const string EDMSManagedProjectItemServiceName = "EDMS_ManagedProjectItem";
        public const string EDMSManagedProjectServiceName = "EDMS_ManagedProject";
        public const string EDMSManagedUserItemServiceName = "EDMS_ManagedUserItem";
        public const string EDMSManagedProjectsServicePreferencesServiceName = "EDMS_ManagedProjectsServicePreferences";
        public const string EDMSManagedProjectsServiceServiceName = "EDMS_ManagedProjectsService";
        public const string EDMSNotificationServiceEventsServiceName = "EDMS_NotificationServiceEvents";
        public const string EDMSNotificationServiceServiceName = "EDMS_NotificationService";
        public const string EDMSLockedItemServiceName = "EDMS_LockedItem";
        public const string EDMSSimpleLockServiceServiceName = "EDMS_SimpleLockService";
        public const string EDMSLibraryItemServiceName = "EDMS_LibraryItem";
        public const string EDMSLibraryItemsServiceName = "EDMS_LibraryItems";
        public const string EDMSLibraryServiceServiceName = "EDMS_LibraryService";
        public const string AssociatedWithBitmapServiceName = "AssociatedWithBitmap";
        public const string ReportOutputTransformationServiceName = "ReportOutputTransformation";
        public const string ReportOutputOptionsServiceName = "ReportOutputOptions";
        public const string EDMSEDSMessageServiceName = "EDMS_EDSMessage";
        public const string EDMSEDSServiceName = "EDMS_EDS";
        public const string VaultFileLessDocumentNotificationServiceName = "VaultFileLessDocumentNotification";
        public const string CookieSetterServiceName = "CookieSetter";
        public const string EDMRawSearchBaseOptionsServiceName = "EDM_RawSearchBaseOptions";
        public const string EDMRawSearchParametersResultServiceName = "EDM_RawSearchParametersResult";
        public const string EDMAsyncRawSearchParametersResultServiceName = "EDM_AsyncRawSearchParametersResult";
        public const string LicenseExpirationInfoServiceName = "LicenseExpirationInfo";
        public const string VaultFileLessReleaseNotificationServiceName = "VaultFileLessReleaseNotification";
        public const string CloudVCSVcsProviderServiceName = "CloudVCSVcsProvider";
        public const string ULBComponentServiceName = "ULB_Component";
        public const string ULBComponentsResultServiceName = "ULB_ComponentsResult";
        /// <summary>
        /// EMDS_Attribute and EMDS_AttributeList use the letters EMDS, not EDMS. They are matched
        /// only by their exact values and fall outside both the "EDM_" and "EDMS_" prefixes.
        /// </summary>
        public const string EMDSAttributeServiceName = "EMDS_Attribute";
        public const string EMDSAttributeListServiceName = "EMDS_AttributeList";
        /// <summary>
        /// EDMS_TaskBase and EDMS_TaskBaseExt differ only by a trailing Ext, as do
        /// EDMS_TaskLifeCycleRequest and its Ext form. Each Ext key is a separate string, and this
        /// class does not derive it from the base key.
        /// </summary>
        public const string EDMSTaskBaseServiceName = "EDMS_TaskBase";
        public const string EDMSTaskBaseExtServiceName = "EDMS_TaskBaseExt";
        public const string ULBOperationServiceName = "ULB_Operation";
        public const string ULBOperationsResultServiceName = "ULB_OperationsResult";
        public const string EDMSTaskAttributeServiceName = "EDMS_TaskAttribute";
        public const string EDMSTaskAttributeListServiceName = "EDMS_TaskAttributeList";
        /// <summary>
        /// Several EDMS_Task keys come in pairs where the second adds List, such as
        /// EDMS_TaskAssignmentRuleGroupData and EDMS_TaskAssignmentRuleGroupDataList. The shorter
        /// key is a prefix of the longer, so a lookup must compare whole strings.
        /// </summary>
        public const string EDMSTaskAssignmentRuleGroupDataServiceName = "EDMS_TaskAssignmentRuleGroupData";
        public const string EDMSTaskAssignmentRuleGroupDataListServiceName = "EDMS_TaskAssignmentRuleGroupDataList";
        public const string EDMSTaskAssignmentRuleGroupServiceName = "EDMS_TaskAssignmentRuleGroup";
        public const string EDMSTaskAssignmentRuleGroupListServiceName = "EDMS_TaskAssignmentRuleGroupList";
        public const string EDMSTaskAssignmentRuleServiceName = "EDMS_TaskAssignmentRule";
        public const string EDMSTaskAssignmentRuleListServiceName = "EDMS_TaskAssignmentRuleList";
        public const string EDMSTaskLifeCycleRequestServiceName = "EDMS_TaskLifeCycleRequest";
        public const string EDMSTaskLifeCycleRequestExtServiceName = "EDMS_TaskLifeCycleRequestExt";
        public const string EDMSTaskServiceServiceName = "EDMS_TaskService";
        public const string FreeBinaryDocumentServiceName = "FreeBinaryDocument";
        public const string FreeBinaryItemServiceName = "FreeBinaryItem";
        public const string EDMSTaskUserActionServiceName = "EDMS_TaskUserAction";
        public const string ULBOperationParameterServiceName = "ULB_OperationParameter";
        public const string ULBContentTypeLinkServiceName = "ULB_ContentTypeLink";
        public const string ULBItemRevisionParameterServiceName = "ULB_ItemRevisionParameter";
        public const string ULBGUIDsResultServiceName = "ULB_GUIDsResult";
        public const string EDMSManagedProjectParameterServiceName = "EDMS_ManagedProjectParameter";
        /// <summary>
        /// VCSRepository spells VCS in capitals, unlike the Vcs keys above. Under ordinal,
        /// case-sensitive comparison, "VcsRepository" would not match it.
        /// </summary>
        public const string VCSRepositoryServiceName = "VCSRepository";
        public const string EDMSTaskStreamItemServiceName = "EDMS_TaskStreamItem";
        public const string EDMSTaskStreamListServiceName = "EDMS_TaskStreamList";
        public const string DragDropVaultObjectServiceName = "DragDropVaultObject";
        public const string EDMSTaskSearchParamsServiceName = "EDMS_TaskSearchParams";
        public const string DataForProjectReleaseNotificationServiceName = "DataForProjectReleaseNotification";
        public const string EDMSTaskUserActionListServiceName = "EDMS_TaskUserActionList";
        public const string EDMSTaskPossibleActionsServiceName = "EDMS_TaskPossibleActions";
        /// <summary>
        /// DataForEDM_UserLoggedInNotification keeps the underscore after EDM, as
        /// DataForEDM_Notification does. Its identifier drops the underscore, so the two
        /// identifiers share the opening DataForEDM.
        /// </summary>
        public const string DataForEDMUserLoggedInNotificationServiceName = "DataForEDM_UserLoggedInNotification";
        public const string EDMRawSearchValuesForParametersResultServiceName = "EDM_RawSearchValuesForParametersResult";
        public const string EDMSearchFilterServiceName = "EDM_SearchFilter";
        public const string EDMAsyncRawSearchValuesForParametersResultServiceName = "EDM_AsyncRawSearchValuesForParametersResult";
        /// <summary>
        /// AspectPlugin is contained in FolderAspectPlugin and AspectPluginEnumerator.
        /// FolderAspectPluginEnumerator contains all three. Only an exact comparison picks a single
        /// one of these keys.
        /// </summary>
        public const string AspectPluginServiceName = "AspectPlugin";
        public const string AspectPluginEnumeratorServiceName = "AspectPluginEnumerator";
        public const string RevisionAspectManagerServiceName = "RevisionAspectManager";
        public const string EDMSTagServiceName = "EDMS_Tag";
        public const string EDMSTagsServiceName = "EDMS_Tags";
        /// <summary>
        /// Releasable is a prefix of ReleasableFolder and ReleasableGroup. A StartsWith test on it
        /// would return three keys.
        /// </summary>
        public const string ReleasableServiceName = "Releasable";
        public const string ReleasableFolderServiceName = "ReleasableFolder";
        public const string ReleasableGroupServiceName = "ReleasableGroup";
        public const string BatchReleaseListenerServiceName = "BatchReleaseListener";
        public const string BatchReleaseServiceName = "BatchRelease";
        public const string AspectViewServiceName = "AspectView";
        public const string RevisionDetailsFrameServiceName = "RevisionDetailsFrame";
        public const string ExternalRevisionDetailsFrameServiceName = "ExternalRevisionDetailsFrame";
        public const string NotificationTransmiterServiceName = "NotificationTransmiter";
        public const string VaultExplorerNotificationServiceName = "VaultExplorerNotification";
        /// <summary>
        /// VEN_ keys may carry a second underscore, as in VEN_Folder_Refresh or
        /// VEN_Manager_SaveState. The identifier drops both, so VEN_Folder_Refresh becomes
        /// VENFolderRefreshServiceName. VEN_Manager is itself a key and also a prefix of the
        /// VEN_Manager_ keys.
        /// </summary>
        public const string VENBroadcasterServiceName = "VEN_Broadcaster";
        public const string VENManagerServiceName = "VEN_Manager";
        /// <summary>
        /// ReleasedItemForm_ModalAction_FactoriesAccessible has two underscores inside the value
        /// and none in ReleasedItemFormModalActionFactoriesAccessibleServiceName. ReleasedItemForm
        /// alone is a separate key declared further down, and it is a prefix of this one.
        /// </summary>
        public const string ReleasedItemFormModalActionFactoriesAccessibleServiceName = "ReleasedItemForm_ModalAction_FactoriesAccessible";
        public const string ULBTagFamilyServiceName = "ULB_TagFamily";
        public const string ULBTagServiceName = "ULB_Tag";
        public const string ULBItemTagServiceName = "ULB_ItemTag";
        public const string ULBTagFamiliesResultServiceName = "ULB_TagFamiliesResult";
        public const string ULBTagsResultServiceName = "ULB_TagsResult";
        public const string ULBItemTagsResultServiceName = "ULB_ItemTagsResult";
        public const string FolderAspectPluginServiceName = "FolderAspectPlugin";
        public const string FolderAspectPluginEnumeratorServiceName = "FolderAspectPluginEnumerator";
        public const string ReleasedItemFormServiceName = "ReleasedItemForm";
        public const string ModalActionServiceName = "ModalAction";
        public const string FolderModalActionServiceName = "FolderModalAction";
        public const string FolderDetailsFrameServiceName = "FolderDetailsFrame";
        public const string FolderAspectViewServiceName = "FolderAspectView";
        public const string ExternalFolderAspectViewServiceName = "ExternalFolderAspectView";
        public const string FolderAspectManagerServiceName = "FolderAspectManager";
        public const string ExternalFolderDetailsFrameServiceName = "ExternalFolderDetailsFrame";
        public const string FolderSelectionHandlerServiceName = "FolderSelectionHandler";
        public const string CustomFormServiceName = "CustomForm";
        public const string VaultExplorerFormServiceName = "VaultExplorerForm";
        public const string WideStringsServiceName = "WideStrings";
        /// <summary>
        /// Every VEN_Folder_ key declared here starts with "VEN_Folder_".
        /// VEN_Folder_ItemRevisionPlace, declared further down, shares that prefix. Splitting on
        /// underscores gives three parts for each of them.
        /// </summary>
        public const string VENFolderItemsSelectionChangedServiceName = "VEN_Folder_ItemsSelectionChanged";
        public const string VENFolderRefreshServiceName = "VEN_Folder_Refresh";
        public const string VENFolderItemsLoadedServiceName = "VEN_Folder_ItemsLoaded";
        public const string VENFolderEmptyViewServiceName = "VEN_Folder_EmptyView";
        public const string VENFolderItemsDblClickServiceName = "VEN_Folder_ItemsDblClick";
        public const string VENManagerRefreshViewServiceName = "VEN_Manager_RefreshView";
        public const string VENManagerSaveStateServiceName = "VEN_Manager_SaveState";
        public const string VENRevisionVaultActionServiceName = "VEN_Revision_VaultAction";
        public const string VENRevisionRefreshFolderServiceName = "VEN_Revision_RefreshFolder";
        public const string VENAddNavigationWayPointServiceName = "VEN_AddNavigationWayPoint";
        public const string VENAddFolderListToForceRefreshServiceName = "VEN_AddFolderListToForceRefresh";
        public const string VaultExplorerServerServiceName = "VaultExplorerServer";
        public const string EDMSTaskExtServiceName = "EDMS_TaskExt";
        /// <summary>
        /// EDMS_PairWideString and EDMS_DictionaryWideString use the singular WideString. The
        /// standalone key above is the plural WideStrings, so a Contains test on "WideStrings"
        /// finds only that one.
        /// </summary>
        public const string EDMSPairWideStringServiceName = "EDMS_PairWideString";
        public const string EDMSDictionaryWideStringServiceName = "EDMS_DictionaryWideString";
        public const string EDMSSettingsServiceServiceName = "EDMS_SettingsService";
        public const string ModalActionFactoryServiceName = "ModalActionFactory";
        public const string ReleasedItemFormFactoryServiceName = "ReleasedItemFormFactory";
        public const string EDMSearchConditionRangeQueryServiceName = "EDM_SearchConditionRangeQuery";
        public const string IntegersServiceName = "Integers";
        public const string EDMSTaskStateServiceName = "EDMS_TaskState";
        public const string EDMSTaskStateListServiceName = "EDMS_TaskStateList";
        public const string EDMSTaskAllowedAssignsServiceName = "EDMS_TaskAllowedAssigns";
        public const string EDMSSearchTemplateServiceName = "EDMS_SearchTemplate";
        public const string EDMSSearchTemplateSharingServiceName = "EDMS_SearchTemplateSharing";
        public const string EDMSSearchTemplatesServiceServiceName = "EDMS_SearchTemplatesService";
        public const string ParameterValueConvertorFactoryServiceName = "ParameterValueConvertorFactory";
        public const string EDMRawSearchValuesForTypedParametersResultServiceName = "EDM_RawSearchValuesForTypedParametersResult";
        public const string EDMAsyncRawSearchValuesForTypedParametersResultServiceName = "EDM_AsyncRawSearchValuesForTypedParametersResult";
        public const string EDesignDataPanelViewServiceName = "EDesignDataPanelView";
        public const string EDesignDataCommandsServiceName = "EDesignDataCommands";
        public const string ReleaseVaultPanelViewServiceName = "ReleaseVaultPanelView";
        public const string ModalActionBrowseEditFolderServiceName = "ModalActionBrowseEditFolder";
        public const string ModalActionMoveFolderServiceName = "ModalActionMoveFolder";
        public const string EDMSSimpleParameterServiceName = "EDMS_SimpleParameter";
        public const string EDMSSimpleParametersServiceName = "EDMS_SimpleParameters";
        public const string ModalActionMoveItemServiceName = "ModalActionMoveItem";
        public const string VENFolderItemRevisionPlaceServiceName = "VEN_Folder_ItemRevisionPlace";
        public const string EDMSTaskStreamItemChangeServiceName = "EDMS_TaskStreamItemChange";
        public const string EDMSTaskStreamItemChangeListServiceName = "EDMS_TaskStreamItemChangeList";
        public const string EDMSTaskAttachmentServiceName = "EDMS_TaskAttachment";
        public const string EDMSPlmSyncServiceServiceName = "EDMS_PlmSyncService";
        public const string HRIDGeneratorServiceName = "HRIDGenerator";
        public const string GeneratorRegistryServiceName = "GeneratorRegistry";
        public const string VaultAcquisitionServerServiceName = "VaultAcquisitionServer";
        public const string DXPFileBOMServiceName = "DXPFileBOM";
        public const string DXPBomReaderServiceName = "DXPBomReader";
        public const string EDMSPermissionSetWrapperServiceName = "EDMS_PermissionSetWrapper";
        /// <summary>
        /// RevisionAppectRegistry is matched exactly as written. The identifier follows the same
        /// spelling, so code that refers to the constant and code that compares the value stay
        /// consistent.
        /// </summary>
        public const string RevisionAppectRegistryServiceName = "RevisionAppectRegistry";
        public const string ULBItemRevisionLinkTypeServiceName = "ULB_ItemRevisionLinkType";
        public const string ULBItemRevisionLinkTypesResultServiceName = "ULB_ItemRevisionLinkTypesResult";
        /// <summary>
        /// ServerInternalOptions is a prefix of ServerInternalOptionsManager, declared just above
        /// it. The two keys are told apart only by comparing whole strings.
        /// </summary>
        public const string ServerInternalOptionsManagerServiceName = "ServerInternalOptionsManager";
        public const string ServerInternalOptionsServiceName = "ServerInternalOptions";
        /// <summary>
        /// OptionsFormDataManagerExt extends the value of OptionsFormDataManager with Ext. As with
        /// the other Ext pairs, the extended key is a separate constant and not built from the base
        /// one.
        /// </summary>
        public const string OptionsFormDataManagerExtServiceName = "OptionsFormDataManagerExt";
        public const string EDMReleaseLibrarySilentResultServiceName = "EDM_ReleaseLibrarySilentResult";
        /// <summary>
        /// VcsShareProject is the last key in the class. A constant added after it should keep the
        /// value-to-identifier rule and use a value unlike every existing one, because two
        /// constants with the same value could not be told apart by any code that compares the
        /// strings.
        /// </summary>
        public const string VcsShareProjectServiceName = "VcsShareProject";
    }
}
