namespace DXP
{
    /// <summary>
    /// All the GUIDs for all the interface in the engine.
    /// </summary>
    public static class InterfaceGuids
    {
        /// <summary>
        /// GUID DID for interface ISupportService
        /// </summary>
        public const string ISupportServiceGuid = "{1DEBA58E-0DF5-4081-93E9-0C1732E7DFAE}";
        /// <summary>
        /// GUID DID for interface IDragDropObject
        /// </summary>
        public const string IDragDropObjectGuid = "{8EE08840-A480-4E79-9C31-84BD6ED4490A}";
        /// <summary>
        /// GUID DID for interface IDragDropTarget
        /// </summary>
        public const string IDragDropTargetGuid = "{A5CD292C-1BC2-415F-8E8D-3135940B1263}";
        /// <summary>
        /// GUID DID for interface IDragDropLibraryComponent
        /// </summary>
        public const string IDragDropLibraryComponentGuid = "{1C4D2578-BBF0-4057-9890-23D82575612D}";
        /// <summary>
        /// GUID DID for interface IDragDropDeviceSheet
        /// </summary>
        public const string IDragDropDeviceSheetGuid = "{9430DCFF-F1B8-410A-894E-0E1FFFE7D475}";
        /// <summary>
        /// GUID DID for interface IDocDataItemDragDropInfo
        /// </summary>
        public const string IDocDataItemDragDropInfoGuid = "{7460602B-CCF5-4375-8499-3B9187E77102}";
        /// <summary>
        /// GUID DID for interface IExternalForm
        /// </summary>
        public const string IExternalFormGuid = "{85961389-4EF1-4825-837C-ACB084EAD26D}";
        /// <summary>
        /// GUID DID for interface IServerView
        /// </summary>
        public const string IServerViewGuid = "{E41CD335-2DA9-45DA-84BB-7A2065F0E107}";
        /// <summary>
        /// GUID DID for interface INavigationProvider
        /// </summary>
        public const string INavigationProviderGuid = "{6209D698-AE3F-4FD1-85B2-4ECA20C73E4E}";
        /// <summary>
        /// GUID DID for interface INotification
        /// </summary>
        public const string INotificationGuid = "{467DF16E-5433-43C2-8B16-7A64603811F2}";
        /// <summary>
        /// GUID DID for interface IExternalFormHolder
        /// </summary>
        public const string IExternalFormHolderGuid = "{4BAA917E-1FFF-4381-9A43-24952D1796B1}";
        /// <summary>
        /// GUID DID for interface IServerDocument
        /// </summary>
        public const string IServerDocumentGuid = "{AFC2251E-CC50-4C65-B58F-4C87F5F19584}";
        /// <summary>
        /// GUID DID for interface IServerDocumentView
        /// </summary>
        public const string IServerDocumentViewGuid = "{CBB0773D-D227-45E6-8479-0C6BB13DC8D3}";
        /// <summary>
        /// GUID DID for interface IServerModule
        /// </summary>
        public const string IServerModuleGuid = "{CF7702C4-5044-49E3-BE46-37B9F8FB8203}";
        /// <summary>
        /// GUID DID for interface ICommandLauncher
        /// </summary>
        public const string ICommandLauncherGuid = "{B3F5F50A-C728-462B-8C35-0AF07AEFE6D5}";
        /// <summary>
        /// GUID DID for interface IProcessControl
        /// </summary>
        public const string IProcessControlGuid = "{BAF46BDA-19A1-4848-BFAC-2BEC078C8911}";
        /// <summary>
        /// GUID DID for interface IFloatingWindow
        /// </summary>
        public const string IFloatingWindowGuid = "{55D56B94-7268-4C10-812E-F34FB8455440}";
        /// <summary>
        /// GUID DID for interface IProcessLauncherInfo
        /// </summary>
        public const string IProcessLauncherInfoGuid = "{B2E6F253-A514-44CB-8F13-BFE517660C63}";
        /// <summary>
        /// GUID DID for interface IGUIManager
        /// </summary>
        public const string IGUIManagerGuid = "{A0686DF3-2C65-4875-947F-DE69A3B16E2A}";
        /// <summary>
        /// GUID DID for interface IServerProcess
        /// </summary>
        public const string IServerProcessGuid = "{610726A8-5331-4683-B72A-3D3E6A10B851}";
        /// <summary>
        /// GUID DID for interface IServerRecord
        /// </summary>
        public const string IServerRecordGuid = "{E2619F21-3246-4D52-BA72-0C6DA04D9434}";
        /// <summary>
        /// GUID DID for interface IServerWindowKind
        /// </summary>
        public const string IServerWindowKindGuid = "{71D65662-2FB4-4287-96AC-B6A859ADFDE6}";
        /// <summary>
        /// GUID DID for interface IServerPanelInfo
        /// </summary>
        public const string IServerPanelInfoGuid = "{45FA51AE-A99B-4A4D-BC89-E8B55C62946C}";
        /// <summary>
        /// GUID DID for interface IDocumentOptionsSet
        /// </summary>
        public const string IDocumentOptionsSetGuid = "{35ABC8B8-AA6D-4A47-8EBD-118D2B2DCD6C}";
        /// <summary>
        /// GUID DID for interface INavigationSystem
        /// </summary>
        public const string INavigationSystemGuid = "{DFA8D5E7-B405-4EF1-988C-D65C94D8E794}";
        /// <summary>
        /// GUID DID for interface INotificationHandler
        /// </summary>
        public const string INotificationHandlerGuid = "{4A034642-D79F-4203-B159-9B53757CEEB6}";
        /// <summary>
        /// GUID DID for interface ITimerHandler
        /// </summary>
        public const string ITimerHandlerGuid = "{5B4D5A6D-FA00-4B8D-A515-D5EE859192DC}";
        /// <summary>
        /// GUID DID for interface ITimerManager
        /// </summary>
        public const string ITimerManagerGuid = "{E7ED1E1E-CCE3-4A67-829D-479F1BF2B756}";
        /// <summary>
        /// GUID DID for interface IOptionsReader
        /// </summary>
        public const string IOptionsReaderGuid = "{9BF6BDCA-E3A7-43F7-9068-CF5E90D5A15B}";
        /// <summary>
        /// GUID DID for interface IOptionsWriter
        /// </summary>
        public const string IOptionsWriterGuid = "{7303D360-3ADF-4893-B138-1D00446FE9AA}";
        /// <summary>
        /// GUID DID for interface IOptionsManager
        /// </summary>
        public const string IOptionsManagerGuid = "{C5CE4568-3135-4F54-BC6B-133F24EC3299}";
        /// <summary>
        /// GUID DID for interface ILicenseManager
        /// </summary>
        public const string ILicenseManagerGuid = "{0BE92D87-32DD-4C04-89D6-BF8F4B204A94}";
        /// <summary>
        /// GUID DID for interface IDynamicHelpManager
        /// </summary>
        public const string IDynamicHelpManagerGuid = "{3B983949-2AD2-44A5-A81B-A0A6EF3C7A6F}";
        /// <summary>
        /// GUID DID for interface IDXPMelnotroPortal
        /// </summary>
        public const string IDXPMelnotroPortalGuid = "{E6BED41C-F91F-43CB-98F8-6C47F95D1623}";
        /// <summary>
        /// GUID DID for interface IPreviewImage
        /// </summary>
        public const string IPreviewImageGuid = "{5D4A3088-DF77-400D-B6C1-E2A226EDD059}";
        /// <summary>
        /// GUID DID for interface IDocumentPreviewManager
        /// </summary>
        public const string IDocumentPreviewManagerGuid = "{570D3183-874E-407F-8264-0E987F49D9D6}";
        /// <summary>
        /// GUID DID for interface IDocumentPreviewHint
        /// </summary>
        public const string IDocumentPreviewHintGuid = "{33D595C7-82C7-46B4-908F-3E140475F84C}";
        /// <summary>
        /// GUID DID for interface ISaveLoadLayout
        /// </summary>
        public const string ISaveLoadLayoutGuid = "{D972E64D-4CB9-4FD8-9434-F8317635941E}";
        /// <summary>
        /// GUID DID for interface ISearchResults
        /// </summary>
        public const string ISearchResultsGuid = "{37E12BF1-704B-41F3-9BDB-D7B53F3CA7B4}";
        /// <summary>
        /// GUID DID for interface ISearchProvider
        /// </summary>
        public const string ISearchProviderGuid = "{5A910C32-74D8-4E7C-B2FD-949266B45511}";
        /// <summary>
        /// GUID DID for interface ISearchManager
        /// </summary>
        public const string ISearchManagerGuid = "{59B43183-9DEB-47B0-96A6-469B3A79E2C5}";
        /// <summary>
        /// GUID DID for interface IDXPProject
        /// </summary>
        public const string IDXPProjectGuid = "{0A4E7942-5470-40D2-B007-DBCF7439B6BC}";
        /// <summary>
        /// GUID DID for interface IDXPDocument
        /// </summary>
        public const string IDXPDocumentGuid = "{58C12737-93B9-4373-B84A-96DA91B47130}";
        /// <summary>
        /// GUID DID for interface IOptionsStorage
        /// </summary>
        public const string IOptionsStorageGuid = "{449C3828-0A10-40A8-8C75-B2BDED6E0343}";
        /// <summary>
        /// GUID DID for interface IDXPWorkspacePreferences
        /// </summary>
        public const string IDXPWorkspacePreferencesGuid = "{BC1299CC-6AFB-45D7-B558-26913E90A53D}";
        /// <summary>
        /// GUID DID for interface IDocumentBackups
        /// </summary>
        public const string IDocumentBackupsGuid = "{D5D95454-6D34-434F-80E7-EF4526DC8C84}";
        /// <summary>
        /// GUID DID for interface ILocalHistoryManager
        /// </summary>
        public const string ILocalHistoryManagerGuid = "{248DB19F-21CC-4F73-B655-D6283B21A512}";
        /// <summary>
        /// GUID DID for interface IDXPMessageItem
        /// </summary>
        public const string IDXPMessageItemGuid = "{BFEBFF3C-9E4E-47A1-886A-D9C0FA42C07D}";
        /// <summary>
        /// GUID DID for interface IDXPMessagesManager
        /// </summary>
        public const string IDXPMessagesManagerGuid = "{002E14CB-0F5A-4673-8BDC-B9BE78A7C458}";
        /// <summary>
        /// GUID DID for interface IDXPWorkSpace
        /// </summary>
        public const string IDXPWorkSpaceGuid = "{3A674CCC-268A-48D5-A896-B7C140324242}";
        /// <summary>
        /// GUID DID for interface ISceneManager
        /// </summary>
        public const string ISceneManagerGuid = "{2285379E-B902-4604-BC60-278867DEECAF}";
        /// <summary>
        /// GUID DID for interface IDXPSplash
        /// </summary>
        public const string IDXPSplashGuid = "{242305B7-870D-4044-846D-B62705D53E66}";
        /// <summary>
        /// GUID DID for interface IClient
        /// </summary>
        public const string IClientGuid = "{4C11EF71-6297-4E2B-90D1-7F5F1A9E2ADE}";
        /// <summary>
        /// GUID DID for interface IDocumentOptionsView
        /// </summary>
        public const string IDocumentOptionsViewGuid = "{7786EE64-CE9F-4D1B-8CFB-69D04D529848}";
        /// <summary>
        /// GUID DID for interface ICategorizedServerView
        /// </summary>
        public const string ICategorizedServerViewGuid = "{7273457F-C14D-4687-AAB0-7243C4884E38}";
        /// <summary>
        /// GUID DID for interface IToDoDocument
        /// </summary>
        public const string IToDoDocumentGuid = "{8BBCD04F-FC51-43AD-96B1-08C2E8A2B6A2}";
        /// <summary>
        /// GUID DID for interface IClipboardDocument
        /// </summary>
        public const string IClipboardDocumentGuid = "{03E2CACA-7CFE-4D95-9649-CCFD575A901A}";
        /// <summary>
        /// GUID DID for interface IEmbeddableDocument
        /// </summary>
        public const string IEmbeddableDocumentGuid = "{3EE1B14E-B62B-4320-AB35-97D2142D0F30}";
        /// <summary>
        /// GUID DID for interface IEventNavigated
        /// </summary>
        public const string IEventNavigatedGuid = "{B75F78B7-C95E-4489-9791-090ADECCCC16}";
        /// <summary>
        /// GUID DID for interface INavigator
        /// </summary>
        public const string INavigatorGuid = "{82D46D14-F808-45CC-AB41-B860278A1AAE}";
        /// <summary>
        /// GUID DID for interface IBackForwardNavigator
        /// </summary>
        public const string IBackForwardNavigatorGuid = "{DE0E2618-F336-4E4A-A2A0-6543B94B92CF}";
        /// <summary>
        /// GUID DID for interface INavigateAttributes
        /// </summary>
        public const string INavigateAttributesGuid = "{E9822C7C-165E-4346-BA0A-E51D92080C77}";
        /// <summary>
        /// GUID DID for interface IExternalPaint
        /// </summary>
        public const string IExternalPaintGuid = "{7DA685CE-423F-4B6F-AAFF-6E3D5C354E88}";
        /// <summary>
        /// GUID DID for interface ISupportExternalPaint
        /// </summary>
        public const string ISupportExternalPaintGuid = "{DBA6B46F-B82A-4AFA-849A-3A7E8944606B}";
        /// <summary>
        /// GUID DID for interface INavigatorView
        /// </summary>
        public const string INavigatorViewGuid = "{B3D04C3E-CDA5-4C91-AEFA-965D08F47B2F}";
        /// <summary>
        /// GUID DID for interface IParametricView
        /// </summary>
        public const string IParametricViewGuid = "{0EA7B5EA-7E01-4409-ABA6-4ABE2D8321D3}";
        /// <summary>
        /// GUID DID for interface ITranslationManager
        /// </summary>
        public const string ITranslationManagerGuid = "{2038DE8B-31F8-43DF-9AC4-0975E54E1826}";
        /// <summary>
        /// GUID DID for interface IPreviewableDocument
        /// </summary>
        public const string IPreviewableDocumentGuid = "{507F92F3-E2C6-4BCF-8674-42DB7B4B0BD9}";
        /// <summary>
        /// GUID DID for interface IProcessLauncher
        /// </summary>
        public const string IProcessLauncherGuid = "{8452C443-703F-4881-B7AC-C33550794AA6}";
        /// <summary>
        /// GUID DID for interface IServerSecurity
        /// </summary>
        public const string IServerSecurityGuid = "{BE30C541-D184-4491-8698-0B86B4A23B6A}";
        /// <summary>
        /// GUID DID for interface IStrings
        /// </summary>
        public const string IStringsGuid = "{716E3802-236E-4ED8-B1B8-BD07D86EBB25}";
        /// <summary>
        /// GUID DID for interface IOptionsFormDataManager
        /// </summary>
        public const string IOptionsFormDataManagerGuid = "{EB638AD9-EE76-4D7A-B441-2D22BDA9C7B9}";
        /// <summary>
        /// GUID DID for interface IOptionsPage
        /// </summary>
        public const string IOptionsPageGuid = "{A3485CBA-742A-4E23-A4FC-DDE1923F7069}";
        /// <summary>
        /// GUID DID for interface IServerOptions
        /// </summary>
        public const string IServerOptionsGuid = "{37898B64-0BA4-498D-8C2F-9355A98BAA40}";
        /// <summary>
        /// GUID DID for interface IHTMLViewExternalForm
        /// </summary>
        public const string IHTMLViewExternalFormGuid = "{145B6D2C-2A8C-4EED-9F1E-3EC088849709}";
        /// <summary>
        /// GUID DID for interface ISceneView
        /// </summary>
        public const string ISceneViewGuid = "{42699198-9296-4207-8038-CF9CCFE5EE5B}";
        /// <summary>
        /// GUID DID for interface INavigationDocument
        /// </summary>
        public const string INavigationDocumentGuid = "{449B928A-36B7-4736-AFFB-43EECC50B5EC}";
        /// <summary>
        /// GUID DID for interface IDXPSVNDatabaseLibDocument
        /// </summary>
        public const string IDXPSVNDatabaseLibDocumentGuid = "{2AC1B26E-4DCF-4966-834A-3D97FF9C5D25}";
        /// <summary>
        /// GUID DID for interface IThreadSynchronize
        /// </summary>
        public const string IThreadSynchronizeGuid = "{AB8ABE6D-3AFB-43AA-803D-1A9B1838D78D}";
        /// <summary>
        /// GUID DID for interface IScene
        /// </summary>
        public const string ISceneGuid = "{0E922626-9F4B-4E1B-AF34-7FA9CDB7F24D}";
        /// <summary>
        /// GUID DID for interface IDragDropVaultComponent
        /// </summary>
        public const string IDragDropVaultComponentGuid = "{B8B39EB7-43FE-4AF3-A72B-AACD8028F29D}";
        /// <summary>
        /// GUID DID for interface IDataForDocumentNotification
        /// </summary>
        public const string IDataForDocumentNotificationGuid = "{E70726A3-8C85-47CF-86F2-FD14DBB0D1CC}";
        /// <summary>
        /// GUID DID for interface IDataForModuleNotification
        /// </summary>
        public const string IDataForModuleNotificationGuid = "{43428A66-B651-4865-855F-2EBEC78BD1B3}";
        /// <summary>
        /// GUID DID for interface IDataForMelnotroPortalNotification
        /// </summary>
        public const string IDataForMelnotroPortalNotificationGuid = "{ACD56AA0-57EE-4920-8CC5-9354C867E044}";
        /// <summary>
        /// GUID DID for interface IDataForDragDropNotification
        /// </summary>
        public const string IDataForDragDropNotificationGuid = "{B1834CAF-1C3C-45E6-BD9F-2E663AF2E48F}";
        /// <summary>
        /// GUID DID for interface IDataForVCSNotification
        /// </summary>
        public const string IDataForVCSNotificationGuid = "{260C38D8-15E5-4EA6-81A7-59ED1AA7D483}";
        /// <summary>
        /// GUID DID for interface IDataForDocumentRequest
        /// </summary>
        public const string IDataForDocumentRequestGuid = "{BEF8F44B-048E-454E-AD11-B22322537A1C}";
        /// <summary>
        /// GUID DID for interface IDataForSoftDesignNotification
        /// </summary>
        public const string IDataForSoftDesignNotificationGuid = "{9F3CAF78-C506-4F5D-A5DA-C852919A5D52}";
        /// <summary>
        /// GUID DID for interface IDataForWaveSimNotification
        /// </summary>
        public const string IDataForWaveSimNotificationGuid = "{A0B2DF74-901B-4FB1-ADC6-826E87ABDBEA}";
        /// <summary>
        /// GUID DID for interface IDataForEDMNotification
        /// </summary>
        public const string IDataForEDMNotificationGuid = "{3542EE60-4E4C-437D-B9A6-34E2FB9D948D}";
        /// <summary>
        /// GUID DID for interface IDataForNexusNotificationWithInterface
        /// </summary>
        public const string IDataForNexusNotificationWithInterfaceGuid = "{864C17AC-10E8-4D5D-B503-DEFAB4F83246}";
        /// <summary>
        /// GUID DID for interface IClientAPIInterface
        /// </summary>
        public const string IClientAPIInterfaceGuid = "{5F7B1C66-1067-4C15-9A29-33456D35C45E}";
        /// <summary>
        /// GUID DID for interface IDXPProductBranding
        /// </summary>
        public const string IDXPProductBrandingGuid = "{FC48CDD4-5009-4E67-BB9F-8411B394E1D6}";
        /// <summary>
        /// GUID DID for interface ISecurityManager
        /// </summary>
        public const string ISecurityManagerGuid = "{16AF1E32-C874-4360-884C-FC014B5260D9}";
        /// <summary>
        /// GUID DID for interface IServerLicense
        /// </summary>
        public const string IServerLicenseGuid = "{FEF59DC3-A359-451D-BACC-0F56253DA886}";
        /// <summary>
        /// GUID DID for interface ISecurityServerManager
        /// </summary>
        public const string ISecurityServerManagerGuid = "{CEDEE7F7-C76F-468F-82E6-0EEF5A3D94D7}";
        /// <summary>
        /// GUID DID for interface ISizedControl
        /// </summary>
        public const string ISizedControlGuid = "{944D9E45-9764-4CB0-B4A2-AFA7A054D082}";
        /// <summary>
        /// GUID DID for interface IRevisionsView
        /// </summary>
        public const string IRevisionsViewGuid = "{38FEBBDB-9DCC-4DF6-BCCC-AE844E0D44C7}";
        /// <summary>
        /// GUID DID for interface IUndoRedoSupport
        /// </summary>
        public const string IUndoRedoSupportGuid = "{D9499747-F58B-40E1-BB9C-4214A14A7504}";
        /// <summary>
        /// GUID DID for interface IServerModuleActionsSupport
        /// </summary>
        public const string IServerModuleActionsSupportGuid = "{4F7B8AA7-C44E-4988-8F14-6C8EC4F80BC7}";
        /// <summary>
        /// GUID DID for interface ITextDocument
        /// </summary>
        public const string ITextDocumentGuid = "{69AC64DC-4D50-48F9-9D70-590F20FCED70}";
        /// <summary>
        /// GUID DID for interface IVcsFileNames
        /// </summary>
        public const string IVcsFileNamesGuid = "{CF5A2E02-DB95-4B79-88BA-A099C74571C4}";
        /// <summary>
        /// GUID DID for interface IVcsProvider
        /// </summary>
        public const string IVcsProviderGuid = "{131F8BB2-1E3C-4C51-AE32-7376D38FDEED}";
        /// <summary>
        /// GUID DID for interface IVcsDesignVault
        /// </summary>
        public const string IVcsDesignVaultGuid = "{EAFE0825-0DA1-4A11-A63D-8BFDE03EF8D7}";
        /// <summary>
        /// GUID DID for interface IVcsProject
        /// </summary>
        public const string IVcsProjectGuid = "{CC559BB5-B404-46EE-8A64-114650D0F57B}";
        /// <summary>
        /// GUID DID for interface IVcsBackgroundThread
        /// </summary>
        public const string IVcsBackgroundThreadGuid = "{56666C01-0CB2-4CAE-B515-7111FB4FF0DE}";
        /// <summary>
        /// GUID DID for interface IVcsRevisionInfo
        /// </summary>
        public const string IVcsRevisionInfoGuid = "{F469F967-B8D1-4913-AC7D-29B9B18CF00C}";
        /// <summary>
        /// GUID DID for interface IVcsRevisions
        /// </summary>
        public const string IVcsRevisionsGuid = "{4BAD6CD3-FA2D-497F-97D2-25D4B8535F41}";
        /// <summary>
        /// GUID DID for interface ISVNConnectionString
        /// </summary>
        public const string ISVNConnectionStringGuid = "{F76BC33D-BE46-4456-98C1-7DF007C6A06E}";
        /// <summary>
        /// GUID DID for interface ISVNVcsProvider
        /// </summary>
        public const string ISVNVcsProviderGuid = "{FA28150F-5235-401A-80DD-600E80D7E455}";
        /// <summary>
        /// GUID DID for interface IVcsManager
        /// </summary>
        public const string IVcsManagerGuid = "{99202C3D-9158-4465-B460-0FCDF639EA4F}";
        /// <summary>
        /// GUID DID for interface IEDMObject
        /// </summary>
        public const string IEDMObjectGuid = "{30523C74-AFBD-4E52-8068-06C99F1BCF69}";
        /// <summary>
        /// GUID DID for interface IEDMRecord
        /// </summary>
        public const string IEDMRecordGuid = "{2A0E9AAB-4943-46C1-9ACC-37A31D97D547}";
        /// <summary>
        /// GUID DID for interface IEDMResult
        /// </summary>
        public const string IEDMResultGuid = "{26B1DA33-90DB-462F-93FF-C61FD41CD1D2}";
        /// <summary>
        /// GUID DID for interface IEDMRecordResult
        /// </summary>
        public const string IEDMRecordResultGuid = "{56C26728-D79F-4421-9EE6-4AC824E50929}";
        /// <summary>
        /// GUID DID for interface IEDMParameterizedRecord
        /// </summary>
        public const string IEDMParameterizedRecordGuid = "{EFB43798-078F-4908-A568-E847C4FF8863}";
        /// <summary>
        /// GUID DID for interface IEDMShareableRecord
        /// </summary>
        public const string IEDMShareableRecordGuid = "{BDD48664-8B2B-4DB1-B1EE-3968FE7D3A17}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncResult
        /// </summary>
        public const string IEDMAsyncResultGuid = "{13F81CCD-E5F2-48EF-8328-4AA242EC0C63}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncBasicResult
        /// </summary>
        public const string IEDMAsyncBasicResultGuid = "{FFFF004F-143E-4D4B-9A4E-F21497C617EC}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncSimpleResult
        /// </summary>
        public const string IEDMAsyncSimpleResultGuid = "{A9B708AF-2FC5-4D95-8BC0-B545B076624C}";
        /// <summary>
        /// GUID DID for interface IEDMParameter
        /// </summary>
        public const string IEDMParameterGuid = "{170111A4-96EA-40D4-9322-9DEDB95554E4}";
        /// <summary>
        /// GUID DID for interface IEDMRecordResultList
        /// </summary>
        public const string IEDMRecordResultListGuid = "{3C171746-2DB5-4170-8206-037669326F3C}";
        /// <summary>
        /// GUID DID for interface IEDMFileResult
        /// </summary>
        public const string IEDMFileResultGuid = "{C8EC27C0-AD8A-4AA7-BA68-A34724C9C38B}";
        /// <summary>
        /// GUID DID for interface IEDMScriptCommandResult
        /// </summary>
        public const string IEDMScriptCommandResultGuid = "{9A9A145E-9A02-478B-B30F-33CA31BA6B87}";
        /// <summary>
        /// GUID DID for interface IEDMScriptAtomicGroupResult
        /// </summary>
        public const string IEDMScriptAtomicGroupResultGuid = "{53BB119E-E743-45FB-8939-F5B89A0C710B}";
        /// <summary>
        /// GUID DID for interface IEDMScriptResult
        /// </summary>
        public const string IEDMScriptResultGuid = "{839A7E8D-FE16-43B9-92A1-2E6AB130A06F}";
        /// <summary>
        /// GUID DID for interface IEDMSearchOptions
        /// </summary>
        public const string IEDMSearchOptionsGuid = "{E7906ECF-83E2-40F7-80D4-D358EE4F8C67}";
        /// <summary>
        /// GUID DID for interface IEDMSearchItem
        /// </summary>
        public const string IEDMSearchItemGuid = "{C3087EA4-C90F-467E-A393-EA118FFB2647}";
        /// <summary>
        /// GUID DID for interface IEDMSearchResult
        /// </summary>
        public const string IEDMSearchResultGuid = "{8AD99921-B789-48EB-A66C-AE774200DF21}";
        /// <summary>
        /// GUID DID for interface IEDMParameterMetadata
        /// </summary>
        public const string IEDMParameterMetadataGuid = "{E35634F2-1772-412A-BA3C-1E1223E35E8D}";
        /// <summary>
        /// GUID DID for interface IEDMParametersMetadataResult
        /// </summary>
        public const string IEDMParametersMetadataResultGuid = "{0C438463-99D6-4D83-9BBB-E8D258D9EE3A}";
        /// <summary>
        /// GUID DID for interface IEDMSuggestionsResult
        /// </summary>
        public const string IEDMSuggestionsResultGuid = "{E5586510-B64B-41F6-9DD7-CA08E7851476}";
        /// <summary>
        /// GUID DID for interface IEDMUser
        /// </summary>
        public const string IEDMUserGuid = "{CEF08552-D784-41F7-AF8E-D4A31622BE38}";
        /// <summary>
        /// GUID DID for interface IULBACLEntry
        /// </summary>
        public const string IULBACLEntryGuid = "{366125E2-327A-47CA-8EBE-30D608052A2D}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionLink
        /// </summary>
        public const string IULBItemRevisionLinkGuid = "{4DAE7F4D-3927-4AC4-9796-5452E07570C2}";
        /// <summary>
        /// GUID DID for interface IULBFolderParameter
        /// </summary>
        public const string IULBFolderParameterGuid = "{70747B44-3C9C-46E3-8E2C-36C9DD6B5004}";
        /// <summary>
        /// GUID DID for interface IULBFolder
        /// </summary>
        public const string IULBFolderGuid = "{35DA49CA-BF04-4F6C-99FA-AF461FE3CA88}";
        /// <summary>
        /// GUID DID for interface IULBItemRevision
        /// </summary>
        public const string IULBItemRevisionGuid = "{46310D01-75C6-4B9F-BD68-1EDA06267E1E}";
        /// <summary>
        /// GUID DID for interface IULBItem
        /// </summary>
        public const string IULBItemGuid = "{C9F30BE2-6CDE-40CB-80CA-E964F64C048C}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleStateTransition
        /// </summary>
        public const string IULBLifeCycleStateTransitionGuid = "{76B7763A-9B9F-41C7-979C-B13665532182}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleState
        /// </summary>
        public const string IULBLifeCycleStateGuid = "{AE1004B4-F4A6-49DE-8834-1B4C6AE9C578}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleStage
        /// </summary>
        public const string IULBLifeCycleStageGuid = "{2F4A67A7-D6BB-415E-82D6-08AB41F2C512}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleDefinition
        /// </summary>
        public const string IULBLifeCycleDefinitionGuid = "{DF6727C1-4199-4E9F-B292-7EB1E05437A1}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleStateChange
        /// </summary>
        public const string IULBLifeCycleStateChangeGuid = "{C25240BC-DC96-450A-AC81-1D3C0DB3C6E6}";
        /// <summary>
        /// GUID DID for interface IULBRevisionNameLevel
        /// </summary>
        public const string IULBRevisionNameLevelGuid = "{1E757DCF-FAE5-4B53-BF56-70F24F12DB83}";
        /// <summary>
        /// GUID DID for interface IULBRevisionNamingScheme
        /// </summary>
        public const string IULBRevisionNamingSchemeGuid = "{ACCEAD26-44AB-40CB-8540-5351243DE515}";
        /// <summary>
        /// GUID DID for interface IULBDataFile
        /// </summary>
        public const string IULBDataFileGuid = "{F4D27EFE-B9E5-463C-88DE-E79E531E96D0}";
        /// <summary>
        /// GUID DID for interface IULBDataFolder
        /// </summary>
        public const string IULBDataFolderGuid = "{70AED10E-3295-4A5D-BD20-B804EC517976}";
        /// <summary>
        /// GUID DID for interface IULBLanguage
        /// </summary>
        public const string IULBLanguageGuid = "{E579C7B7-3492-41A7-BCFD-C1E24CB11B7C}";
        /// <summary>
        /// GUID DID for interface IULBContentType
        /// </summary>
        public const string IULBContentTypeGuid = "{29963E9E-201C-494A-A4BB-60E83BF221AC}";
        /// <summary>
        /// GUID DID for interface IULBItemLink
        /// </summary>
        public const string IULBItemLinkGuid = "{546194EB-6243-4E1B-9254-40F7AB4B370D}";
        /// <summary>
        /// GUID DID for interface IULBDataFoldersList
        /// </summary>
        public const string IULBDataFoldersListGuid = "{1B5ABC41-8A8A-4840-A988-51F8DA33902D}";
        /// <summary>
        /// GUID DID for interface IULBFolderType
        /// </summary>
        public const string IULBFolderTypeGuid = "{0EEBBE8D-DDE7-4B33-84EE-2476FC69E772}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionNode
        /// </summary>
        public const string IULBItemRevisionNodeGuid = "{57D66CBA-C3EA-43A5-8F6D-BEDB73CBDFFC}";
        /// <summary>
        /// GUID DID for interface IULBMoveRecord
        /// </summary>
        public const string IULBMoveRecordGuid = "{CCC72DFE-68AC-40A7-96DF-AEF52E31BE41}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncContext
        /// </summary>
        public const string IEDMAsyncContextGuid = "{901763E2-BCA5-49AB-9A72-FD669A1ABE33}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncCallback
        /// </summary>
        public const string IEDMAsyncCallbackGuid = "{D1F7D3A9-2D4F-47AB-9EC2-25C6C7B50314}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncResultList
        /// </summary>
        public const string IEDMAsyncResultListGuid = "{A270B1DA-23CC-454A-A356-537B85415990}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncFileResult
        /// </summary>
        public const string IEDMAsyncFileResultGuid = "{C4351C32-C73F-4A8D-BFBD-3FA2435D7F28}";
        /// <summary>
        /// GUID DID for interface IULBFoldersResult
        /// </summary>
        public const string IULBFoldersResultGuid = "{16086099-5A32-4CF9-B479-4FF148E6399F}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleDefinitionsResult
        /// </summary>
        public const string IULBLifeCycleDefinitionsResultGuid = "{4B626414-D7E5-4F9E-8E48-594473B078BF}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleStatesResult
        /// </summary>
        public const string IULBLifeCycleStatesResultGuid = "{6C45301C-8C41-4A0D-9CFC-3287D3AFD13F}";
        /// <summary>
        /// GUID DID for interface IULBLifeCycleStateChangesResult
        /// </summary>
        public const string IULBLifeCycleStateChangesResultGuid = "{EFA8D9C6-885B-4D7C-988B-C16176EB0800}";
        /// <summary>
        /// GUID DID for interface IULBLanguagesResult
        /// </summary>
        public const string IULBLanguagesResultGuid = "{B50E06FA-E2EC-46D7-BE62-36BD0FFE780B}";
        /// <summary>
        /// GUID DID for interface IULBContentTypesResult
        /// </summary>
        public const string IULBContentTypesResultGuid = "{E125D14E-183A-4992-947F-71062F81657B}";
        /// <summary>
        /// GUID DID for interface IULBFolderTypesResult
        /// </summary>
        public const string IULBFolderTypesResultGuid = "{D8DC24B2-D5C3-47F3-BF8D-28FF39FCB333}";
        /// <summary>
        /// GUID DID for interface IULBDataFoldersResult
        /// </summary>
        public const string IULBDataFoldersResultGuid = "{EDD08C5C-76DA-44A1-9107-57CA352E85C6}";
        /// <summary>
        /// GUID DID for interface IULBItemsResult
        /// </summary>
        public const string IULBItemsResultGuid = "{162447D6-0130-4328-84CC-15594E30A549}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionsResult
        /// </summary>
        public const string IULBItemRevisionsResultGuid = "{A7E2E9EC-AC82-4D97-A791-01E50BCD5D54}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionLinksResult
        /// </summary>
        public const string IULBItemRevisionLinksResultGuid = "{BDD66F11-8365-407B-9186-20929309DB33}";
        /// <summary>
        /// GUID DID for interface IULBItemLinksResult
        /// </summary>
        public const string IULBItemLinksResultGuid = "{25B7550E-A4BE-4C4C-828C-1C691DFF91F4}";
        /// <summary>
        /// GUID DID for interface IULBRevisionNamingSchemesResult
        /// </summary>
        public const string IULBRevisionNamingSchemesResultGuid = "{C1C86BF6-A384-4EE9-9870-CBCC8BD7A2FE}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionNodesResult
        /// </summary>
        public const string IULBItemRevisionNodesResultGuid = "{2EA69957-9DC1-4F60-B84D-328E51FF6F0C}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncScriptResult
        /// </summary>
        public const string IEDMAsyncScriptResultGuid = "{7C3128AE-C78E-43C8-B242-1425C119AAAD}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncSearchResult
        /// </summary>
        public const string IEDMAsyncSearchResultGuid = "{3F552F6B-23AE-45DB-89FE-3F26C1DB2131}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncSuggestionsResult
        /// </summary>
        public const string IEDMAsyncSuggestionsResultGuid = "{9BF6530C-CCF1-48B1-B6AB-9BB2474EA856}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncParametersMetadataResult
        /// </summary>
        public const string IEDMAsyncParametersMetadataResultGuid = "{2911615A-6DA3-40BB-9A9B-197320E6387F}";
        /// <summary>
        /// GUID DID for interface IULBACLEntriesResult
        /// </summary>
        public const string IULBACLEntriesResultGuid = "{EC39BE11-E686-4630-B32C-FE56A6948D78}";
        /// <summary>
        /// GUID DID for interface IEDMUsersResult
        /// </summary>
        public const string IEDMUsersResultGuid = "{983811DA-1E1D-49B6-A8D2-3BD897101551}";
        /// <summary>
        /// GUID DID for interface IEDMGroupsResult
        /// </summary>
        public const string IEDMGroupsResultGuid = "{983811DA-1E1D-49B6-A8D2-3BD897101551}";
        /// <summary>
        /// GUID DID for interface IEDMScript
        /// </summary>
        public const string IEDMScriptGuid = "{BD61BF49-5343-478D-A8CF-C759430126AE}";
        /// <summary>
        /// GUID DID for interface IEDMSLicensesInfo
        /// </summary>
        public const string IEDMSLicensesInfoGuid = "{9D9BD733-BC02-4484-A241-F0B4730CE75E}";
        /// <summary>
        /// GUID DID for interface IEDMSVault
        /// </summary>
        public const string IEDMSVaultGuid = "{E4101A85-6211-4AC0-BC98-48FF2DA88B2E}";
        /// <summary>
        /// GUID DID for interface IEDMSVaultManager
        /// </summary>
        public const string IEDMSVaultManagerGuid = "{E9CECB30-5517-4311-8904-9BD76F005481}";
        /// <summary>
        /// GUID DID for interface IEDMSVaultFileCache
        /// </summary>
        public const string IEDMSVaultFileCacheGuid = "{04E5E173-5320-472C-A8ED-06AFD9652916}";
        /// <summary>
        /// GUID DID for interface IInterfaceList
        /// </summary>
        public const string IInterfaceListGuid = "{285DEA8A-B865-11D1-AAA7-00C04FB17A72}";
        /// <summary>
        /// GUID DID for interface IEDesignDataItem
        /// </summary>
        public const string IEDesignDataItemGuid = "{CA54AB21-1D0C-453C-8744-0A3C6B87BF6E}";
        /// <summary>
        /// GUID DID for interface IEDesignDataReleaseManager
        /// </summary>
        public const string IEDesignDataReleaseManagerGuid = "{BC51B2C5-4B7F-4C8A-9DD7-E8C067CE1550}";
        /// <summary>
        /// GUID DID for interface IEDesignDataHWPart
        /// </summary>
        public const string IEDesignDataHWPartGuid = "{5E69058D-22AD-49C3-859B-2058905137CE}";
        /// <summary>
        /// GUID DID for interface IEDesignDataHWPartDocument
        /// </summary>
        public const string IEDesignDataHWPartDocumentGuid = "{1E663C47-7DB8-4C58-AA29-7CB16B1BACD5}";
        /// <summary>
        /// GUID DID for interface IEDesignDataPartChoiceList
        /// </summary>
        public const string IEDesignDataPartChoiceListGuid = "{97256ECF-6961-4EDA-A0C5-2CA72E4F448B}";
        /// <summary>
        /// GUID DID for interface IEDesignDataPartChoiceListDocument
        /// </summary>
        public const string IEDesignDataPartChoiceListDocumentGuid = "{A593AC2D-DA6D-4606-8E4B-C442AD186DAB}";
        /// <summary>
        /// GUID DID for interface IEDesignDataEventHandler
        /// </summary>
        public const string IEDesignDataEventHandlerGuid = "{51EF1924-F931-438A-9D43-B6F37DCA497F}";
        /// <summary>
        /// GUID DID for interface IEDesignDataGUIActions
        /// </summary>
        public const string IEDesignDataGUIActionsGuid = "{913445AB-4466-42E1-9065-63566F6644F1}";
        /// <summary>
        /// GUID DID for interface IEDesignDataPreviewFrame
        /// </summary>
        public const string IEDesignDataPreviewFrameGuid = "{8F29D34A-58F3-48E3-B47B-E1CA7CFC1DEB}";
        /// <summary>
        /// GUID DID for interface IEDesignDataInterface
        /// </summary>
        public const string IEDesignDataInterfaceGuid = "{6807433F-3DD0-4E58-A2A5-DDD6FBE09278}";
        /// <summary>
        /// GUID DID for interface IEDMSItemEditorCommands
        /// </summary>
        public const string IEDMSItemEditorCommandsGuid = "{F2F9BE33-93E6-4B2F-ACD5-7D22AA102ABB}";
        /// <summary>
        /// GUID DID for interface IReleasedItemDocument
        /// </summary>
        public const string IReleasedItemDocumentGuid = "{4E161F88-DAFF-4E2F-87CB-53F83437A4FD}";
        /// <summary>
        /// GUID DID for interface IPluginsRegistryItem
        /// </summary>
        public const string IPluginsRegistryItemGuid = "{CE44E5EE-C225-46F2-A040-C1E5E977583A}";
        /// <summary>
        /// GUID DID for interface IPluginsRegistry
        /// </summary>
        public const string IPluginsRegistryGuid = "{EE591CB7-B83E-4606-9FD0-AD65E977C055}";
        /// <summary>
        /// GUID DID for interface IToolChainOptionsStorage
        /// </summary>
        public const string IToolChainOptionsStorageGuid = "{96B2FC2C-7843-4576-BFC5-3CF35FEAB1C3}";
        /// <summary>
        /// GUID DID for interface IEDMSConfiguration
        /// </summary>
        public const string IEDMSConfigurationGuid = "{D76ACB3C-0495-11E3-BF3B-55EE6188709B}";
        /// <summary>
        /// GUID DID for interface IDMSConfigurationManager
        /// </summary>
        public const string IDMSConfigurationManagerGuid = "{DABB36E6-0495-11E3-810B-56EE6188709B}";
        /// <summary>
        /// GUID DID for interface IEDMSDiscoveryServiceManager
        /// </summary>
        public const string IEDMSDiscoveryServiceManagerGuid = "{4B2EC4A2-057B-11E3-AEB2-D9BC6188709B}";
        /// <summary>
        /// GUID DID for interface IEDMSConfigurationItem
        /// </summary>
        public const string IEDMSConfigurationItemGuid = "{63543BD3-7257-4C4F-B171-8C5115909D54}";
        /// <summary>
        /// GUID DID for interface IReadonlySupportDocument
        /// </summary>
        public const string IReadonlySupportDocumentGuid = "{158208C1-A9F9-4D1E-B676-56A36C33CDE7}";
        /// <summary>
        /// GUID DID for interface IVaultPropertiesSupportDocument
        /// </summary>
        public const string IVaultPropertiesSupportDocumentGuid = "{437735A8-923A-43B0-AC0F-EFA38E87195B}";
        /// <summary>
        /// GUID DID for interface IEDMSCommentThreadHolder
        /// </summary>
        public const string IEDMSCommentThreadHolderGuid = "{E148561D-7D9B-4226-9EF9-CD3A874351C8}";
        /// <summary>
        /// GUID DID for interface ICommentedDocument
        /// </summary>
        public const string ICommentedDocumentGuid = "{BFFC98CF-5252-43E5-A996-C7F8EED720C3}";
        /// <summary>
        /// GUID DID for interface IParametricViewRaw
        /// </summary>
        public const string IParametricViewRawGuid = "{59485F10-8CEE-478F-8D23-EDE24BEF718B}";
        /// <summary>
        /// GUID DID for interface IVcsBasedProjectCommands
        /// </summary>
        public const string IVcsBasedProjectCommandsGuid = "{6F3BFDAD-6779-44E6-9496-6474C052C798}";
        /// <summary>
        /// GUID DID for interface IULBURLResult
        /// </summary>
        public const string IULBURLResultGuid = "{9BEB20B4-7089-4476-AD3D-1E5253438433}";
        /// <summary>
        /// GUID DID for interface IEDMItemsCountResult
        /// </summary>
        public const string IEDMItemsCountResultGuid = "{9D6D2785-14CF-4B48-AEE7-DEEC545EE92B}";
        /// <summary>
        /// GUID DID for interface IEDMSCommentThread
        /// </summary>
        public const string IEDMSCommentThreadGuid = "{6FDE992E-46B6-4043-9294-773FF5E003E0}";
        /// <summary>
        /// GUID DID for interface IEDMSCommentsService
        /// </summary>
        public const string IEDMSCommentsServiceGuid = "{765ECD75-05A5-434B-A680-D5B27BBB74A2}";
        /// <summary>
        /// GUID DID for interface IEDMSDXPServerUserInfo
        /// </summary>
        public const string IEDMSDXPServerUserInfoGuid = "{F3039BE1-9DC8-4FB0-857F-1CB983AB5764}";
        /// <summary>
        /// GUID DID for interface IEDMSVCSManager
        /// </summary>
        public const string IEDMSVCSManagerGuid = "{02364A4D-132B-4D41-AC00-ABC1E63F5F48}";
        /// <summary>
        /// GUID DID for interface IEDMSDXPServerManager
        /// </summary>
        public const string IEDMSDXPServerManagerGuid = "{DD83E9E5-B42B-4349-87F5-39540B0D1F2E}";
        /// <summary>
        /// GUID DID for interface IEDesignDataVcsBasedProjectActions
        /// </summary>
        public const string IEDesignDataVcsBasedProjectActionsGuid = "{6D8919C3-5EDE-44E5-BC9F-1EE75BB4A5CC}";
        /// <summary>
        /// GUID DID for interface IMenuItemAdapter
        /// </summary>
        public const string IMenuItemAdapterGuid = "{9C5B690A-F217-4833-B570-51F74BA4D66E}";
        /// <summary>
        /// GUID DID for interface IEDesignDataVaultAspectItemsPopup
        /// </summary>
        public const string IEDesignDataVaultAspectItemsPopupGuid = "{522198CB-1FA6-4F4D-8546-8AA70677F017}";
        /// <summary>
        /// GUID DID for interface IPluginsPlatformVersions
        /// </summary>
        public const string IPluginsPlatformVersionsGuid = "{76E858B5-A849-4DE9-93A5-AFF886C1F5FD}";
        /// <summary>
        /// GUID DID for interface IDXPMessageSubItem
        /// </summary>
        public const string IDXPMessageSubItemGuid = "{5515D7FB-80E6-4630-9F2F-14A5349FF46B}";
        /// <summary>
        /// GUID DID for interface IDXPMessageItemDetails
        /// </summary>
        public const string IDXPMessageItemDetailsGuid = "{5F03B68B-1451-4D3A-A149-1938C806F357}";
        /// <summary>
        /// GUID DID for interface IProductInfo
        /// </summary>
        public const string IProductInfoGuid = "{62F9705E-A5CE-4A4B-8210-ECC493DF68D5}";
        /// <summary>
        /// GUID DID for interface IWebBrowserNotification
        /// </summary>
        public const string IWebBrowserNotificationGuid = "{18884E15-5052-419A-AFF8-C33C336BF9A1}";
        /// <summary>
        /// GUID DID for interface IDXPServerNotification
        /// </summary>
        public const string IDXPServerNotificationGuid = "{7780E2B8-7F69-41D1-A1BA-815CD9CEF603}";
        /// <summary>
        /// GUID DID for interface IDXPExtensionManagerSettings
        /// </summary>
        public const string IDXPExtensionManagerSettingsGuid = "{BD75C82E-FC6F-4D66-B07A-96A57DE757FB}";
        /// <summary>
        /// GUID DID for interface IDXPExtensionManager
        /// </summary>
        public const string IDXPExtensionManagerGuid = "{01594465-132F-466A-82CB-72D5B3384940}";
        /// <summary>
        /// GUID DID for interface ICloudVCSVcsProject
        /// </summary>
        public const string ICloudVCSVcsProjectGuid = "{032EA1A0-404F-4906-B000-186F05EBC2FD}";
        /// <summary>
        /// GUID DID for interface IEDMSearchCondition
        /// </summary>
        public const string IEDMSearchConditionGuid = "{A09D6339-C4AF-46CF-88CD-3E0564480EBA}";
        /// <summary>
        /// GUID DID for interface IEDMSearchConditionTerm
        /// </summary>
        public const string IEDMSearchConditionTermGuid = "{3BA4794A-9120-4382-B5C2-975857A3B72E}";
        /// <summary>
        /// GUID DID for interface IEDMSearchConditionStrictQuery
        /// </summary>
        public const string IEDMSearchConditionStrictQueryGuid = "{543F73E9-54A5-46C2-AD7C-7CA34DCA45B5}";
        /// <summary>
        /// GUID DID for interface IEDMSearchConditionWildcardQuery
        /// </summary>
        public const string IEDMSearchConditionWildcardQueryGuid = "{831E02BD-8191-4FDF-9BF5-BDD9470EE93B}";
        /// <summary>
        /// GUID DID for interface IEDMSearchConditionBooleanQueryItem
        /// </summary>
        public const string IEDMSearchConditionBooleanQueryItemGuid = "{D2C114BE-83B6-489C-9462-ED2976227668}";
        /// <summary>
        /// GUID DID for interface IEDMSearchConditionBooleanQuery
        /// </summary>
        public const string IEDMSearchConditionBooleanQueryGuid = "{D3956960-E2BD-4AB9-9AB0-D8AAAAA59F1B}";
        /// <summary>
        /// GUID DID for interface IEDMRawSearchOptions
        /// </summary>
        public const string IEDMRawSearchOptionsGuid = "{07A008A2-6D8C-4FE6-ACD0-90919F359840}";
        /// <summary>
        /// GUID DID for interface IEDMRawSearchResult
        /// </summary>
        public const string IEDMRawSearchResultGuid = "{BA5AE26A-B3AA-444A-AAE9-470BE37EAA74}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncRawSearchResult
        /// </summary>
        public const string IEDMAsyncRawSearchResultGuid = "{A001F90B-4BE0-40D4-8247-C83996D8C2A5}";
        /// <summary>
        /// GUID DID for interface IEDMSComment
        /// </summary>
        public const string IEDMSCommentGuid = "{FF11E60C-6650-42E8-A5B4-5835A1DA056C}";
        /// <summary>
        /// GUID DID for interface IEDMSCommentsServicePreferences
        /// </summary>
        public const string IEDMSCommentsServicePreferencesGuid = "{B847AAF8-1B89-4857-8490-C78D0ED88092}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedProjectSharing
        /// </summary>
        public const string IEDMSManagedProjectSharingGuid = "{60520840-73B4-4F0B-B17B-B9F9BB0520E9}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedProjectItem
        /// </summary>
        public const string IEDMSManagedProjectItemGuid = "{8A8665A9-E2EF-43AA-9A45-3AE52BD9E26E}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedProject
        /// </summary>
        public const string IEDMSManagedProjectGuid = "{70058C04-4F2A-4D19-BD10-89007CA18395}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedUserItem
        /// </summary>
        public const string IEDMSManagedUserItemGuid = "{25C2176C-5E9F-4B6B-91F0-E00D64ED1A86}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedProjectsServicePreferences
        /// </summary>
        public const string IEDMSManagedProjectsServicePreferencesGuid = "{BC5E302D-5996-4B8C-9F1D-957CE184F6DF}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedProjectsService
        /// </summary>
        public const string IEDMSManagedProjectsServiceGuid = "{9B4D6CC2-1C49-4228-8BEC-680F214B29EB}";
        /// <summary>
        /// GUID DID for interface IEDMSNotificationServiceEvents
        /// </summary>
        public const string IEDMSNotificationServiceEventsGuid = "{6B794FCC-E8A5-404F-A9BD-21DD66502877}";
        /// <summary>
        /// GUID DID for interface IEDMSNotificationService
        /// </summary>
        public const string IEDMSNotificationServiceGuid = "{83B358D1-6012-49CE-9EDF-1B5425026D1F}";
        /// <summary>
        /// GUID DID for interface IEDMSLockedItem
        /// </summary>
        public const string IEDMSLockedItemGuid = "{CE32D088-1166-4CA4-922F-D9E23535DD4B}";
        /// <summary>
        /// GUID DID for interface IEDMSSimpleLockService
        /// </summary>
        public const string IEDMSSimpleLockServiceGuid = "{96178E30-58BD-4379-B8B1-D6F4236111C8}";
        /// <summary>
        /// GUID DID for interface IEDMSLibraryItem
        /// </summary>
        public const string IEDMSLibraryItemGuid = "{39501150-0494-4FAF-8C2D-E14CC3DFADF7}";
        /// <summary>
        /// GUID DID for interface IEDMSLibraryItems
        /// </summary>
        public const string IEDMSLibraryItemsGuid = "{C1032847-66F8-47A5-A6C9-6BB6483DAF11}";
        /// <summary>
        /// GUID DID for interface IEDMSLibraryService
        /// </summary>
        public const string IEDMSLibraryServiceGuid = "{3A46911F-3C41-431C-86D9-6F0624A8FBE6}";
        /// <summary>
        /// GUID DID for interface IAssociatedWithBitmap
        /// </summary>
        public const string IAssociatedWithBitmapGuid = "{E92BD4E1-AEAD-4743-857C-C9B60804C367}";
        /// <summary>
        /// GUID DID for interface IReportOutputTransformation
        /// </summary>
        public const string IReportOutputTransformationGuid = "{E753CF9B-1793-4279-9DC3-A7F9CACF0715}";
        /// <summary>
        /// GUID DID for interface IReportOutputOptions
        /// </summary>
        public const string IReportOutputOptionsGuid = "{F5F8C465-D36F-439C-981B-59001CD9A2F1}";
        /// <summary>
        /// GUID DID for interface IEDMSEDSMessage
        /// </summary>
        public const string IEDMSEDSMessageGuid = "{9E15C205-13B1-4830-8731-2A23FD7C5CD1}";
        /// <summary>
        /// GUID DID for interface IEDMSEDS
        /// </summary>
        public const string IEDMSEDSGuid = "{A0FDC1A0-CBF6-4A67-AE7C-A173D6B5C116}";
        /// <summary>
        /// GUID DID for interface IVaultFileLessDocumentNotification
        /// </summary>
        public const string IVaultFileLessDocumentNotificationGuid = "{8FDD9CAC-37EF-42E1-B5EC-5F2EF6FA3558}";
        /// <summary>
        /// GUID DID for interface ICookieSetter
        /// </summary>
        public const string ICookieSetterGuid = "{3D924906-F255-4EF4-833F-875960F21787}";
        /// <summary>
        /// GUID DID for interface IEDMRawSearchBaseOptions
        /// </summary>
        public const string IEDMRawSearchBaseOptionsGuid = "{242E4B0E-91F2-4714-8E79-1D8313A8FF9E}";
        /// <summary>
        /// GUID DID for interface IEDMRawSearchParametersResult
        /// </summary>
        public const string IEDMRawSearchParametersResultGuid = "{EC17BE8B-E72B-4031-AF17-1424CF8528EC}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncRawSearchParametersResult
        /// </summary>
        public const string IEDMAsyncRawSearchParametersResultGuid = "{399DE4E6-D5CE-4F37-BBC8-F23159EACA56}";
        /// <summary>
        /// GUID DID for interface ILicenseExpirationInfo
        /// </summary>
        public const string ILicenseExpirationInfoGuid = "{B9637BC6-C58D-4A9C-8489-1E27E606B22F}";
        /// <summary>
        /// GUID DID for interface IVaultFileLessReleaseNotification
        /// </summary>
        public const string IVaultFileLessReleaseNotificationGuid = "{F97C5504-B1DB-4B9A-B4E0-4049B15B9A40}";
        /// <summary>
        /// GUID DID for interface ICloudVCSVcsProvider
        /// </summary>
        public const string ICloudVCSVcsProviderGuid = "{EB7722E8-4A8B-4EB9-A414-15045DD70A68}";
        /// <summary>
        /// GUID DID for interface IULBComponent
        /// </summary>
        public const string IULBComponentGuid = "{78A21C0A-10AF-4056-A711-16C3C476A91C}";
        /// <summary>
        /// GUID DID for interface IULBComponentsResult
        /// </summary>
        public const string IULBComponentsResultGuid = "{7A5E10EF-0607-4805-AF8D-0CB19B147F82}";
        /// <summary>
        /// GUID DID for interface IEMDSAttribute
        /// </summary>
        public const string IEMDSAttributeGuid = "{B1CA7AD0-A23C-4D26-B787-FB6631F0ED07}";
        /// <summary>
        /// GUID DID for interface IEMDSAttributeList
        /// </summary>
        public const string IEMDSAttributeListGuid = "{4851B7AE-089D-483C-9D93-9737D6E5ACD3}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskBase
        /// </summary>
        public const string IEDMSTaskBaseGuid = "{5BD009B5-9A4C-4BE9-9D3B-71B6B27AEE7B}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskBaseExt
        /// </summary>
        public const string IEDMSTaskBaseExtGuid = "{974942A3-6B61-4E70-B4AB-2D29D0628E90}";
        /// <summary>
        /// GUID DID for interface IULBOperation
        /// </summary>
        public const string IULBOperationGuid = "{DB497060-238C-4ABD-A078-6EDC0A33B00C}";
        /// <summary>
        /// GUID DID for interface IULBOperationsResult
        /// </summary>
        public const string IULBOperationsResultGuid = "{DBDFAD3F-893F-46DC-8EC6-40690CE912DA}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAttribute
        /// </summary>
        public const string IEDMSTaskAttributeGuid = "{A3B2F6AA-32A8-4B0E-80BF-0F48D310B4A4}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAttributeList
        /// </summary>
        public const string IEDMSTaskAttributeListGuid = "{45BAF75A-5BAE-4C6D-9D97-92AE17A15BAC}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAssignmentRuleGroupData
        /// </summary>
        public const string IEDMSTaskAssignmentRuleGroupDataGuid = "{32AA13B4-BE2B-43A5-AA0A-5594C3FC8F5D}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAssignmentRuleGroupDataList
        /// </summary>
        public const string IEDMSTaskAssignmentRuleGroupDataListGuid = "{8682A532-8938-49BB-BA18-EFBAA90A82B4}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAssignmentRuleGroup
        /// </summary>
        public const string IEDMSTaskAssignmentRuleGroupGuid = "{CE873F3B-7926-49F5-BD0A-43A838B3AD7F}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAssignmentRuleGroupList
        /// </summary>
        public const string IEDMSTaskAssignmentRuleGroupListGuid = "{1E4F2FF6-899D-4285-9ACB-FB12FCB4D8F1}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAssignmentRule
        /// </summary>
        public const string IEDMSTaskAssignmentRuleGuid = "{35DF0E7A-E33A-465D-9EE7-D42BBFE41519}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAssignmentRuleList
        /// </summary>
        public const string IEDMSTaskAssignmentRuleListGuid = "{3510960F-EA0A-41C6-8A95-FC9A2CD67198}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskLifeCycleRequest
        /// </summary>
        public const string IEDMSTaskLifeCycleRequestGuid = "{66230514-4837-42DF-81D9-3F5C20A4888D}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskLifeCycleRequestExt
        /// </summary>
        public const string IEDMSTaskLifeCycleRequestExtGuid = "{3B36A1DE-F085-437F-A13F-0D02E6D01A84}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskService
        /// </summary>
        public const string IEDMSTaskServiceGuid = "{D1B1A822-C76C-41DF-8E7C-BC4D103C2122}";
        /// <summary>
        /// GUID DID for interface IFreeBinaryDocument
        /// </summary>
        public const string IFreeBinaryDocumentGuid = "{F9F37CFF-BBCA-4235-A85D-DC861C421130}";
        /// <summary>
        /// GUID DID for interface IFreeBinaryItem
        /// </summary>
        public const string IFreeBinaryItemGuid = "{D59EE88C-7BF6-447A-B32B-A8BA87373770}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskUserAction
        /// </summary>
        public const string IEDMSTaskUserActionGuid = "{0FBD3505-C61E-4E91-AF52-7BEBF45FBE98}";
        /// <summary>
        /// GUID DID for interface IULBOperationParameter
        /// </summary>
        public const string IULBOperationParameterGuid = "{6965A924-60BB-4EB4-9504-D386ED8C3469}";
        /// <summary>
        /// GUID DID for interface IULBContentTypeLink
        /// </summary>
        public const string IULBContentTypeLinkGuid = "{F2C3716D-D4B6-428E-B8FE-F85112A96E9C}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionParameter
        /// </summary>
        public const string IULBItemRevisionParameterGuid = "{1E867BD5-0D9A-4070-A7BC-EF1F0169FA49}";
        /// <summary>
        /// GUID DID for interface IULBGUIDsResult
        /// </summary>
        public const string IULBGUIDsResultGuid = "{90D5A0CD-2784-4B9D-B9BE-D89EA530ED67}";
        /// <summary>
        /// GUID DID for interface IEDMSManagedProjectParameter
        /// </summary>
        public const string IEDMSManagedProjectParameterGuid = "{1B2B85A5-7E91-402A-9E32-348A9659C800}";
        /// <summary>
        /// GUID DID for interface IVCSRepository
        /// </summary>
        public const string IVCSRepositoryGuid = "{83AF9E59-67E2-452B-AE52-EC280B197438}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskStreamItem
        /// </summary>
        public const string IEDMSTaskStreamItemGuid = "{B5CA7D8E-712A-4038-AC9B-AD250B17C328}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskStreamList
        /// </summary>
        public const string IEDMSTaskStreamListGuid = "{B1059F93-E9EA-4042-AAEB-21ACC975DBE1}";
        /// <summary>
        /// GUID DID for interface IDragDropVaultObject
        /// </summary>
        public const string IDragDropVaultObjectGuid = "{AB77989A-E660-46D7-A00A-689EA83CF225}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskSearchParams
        /// </summary>
        public const string IEDMSTaskSearchParamsGuid = "{AE6D05DE-F1D7-4BC5-9383-F7CE4F81CA05}";
        /// <summary>
        /// GUID DID for interface IDataForProjectReleaseNotification
        /// </summary>
        public const string IDataForProjectReleaseNotificationGuid = "{2F78CDF5-D9A9-4ED4-95C5-4439B42FBC4E}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskUserActionList
        /// </summary>
        public const string IEDMSTaskUserActionListGuid = "{984AFE87-6753-45B2-B810-BC58574918CC}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskPossibleActions
        /// </summary>
        public const string IEDMSTaskPossibleActionsGuid = "{985159AF-A242-41F7-9886-444B91CF72FB}";
        /// <summary>
        /// GUID DID for interface IDataForEDMUserLoggedInNotification
        /// </summary>
        public const string IDataForEDMUserLoggedInNotificationGuid = "{8C713021-97BA-431F-8905-0EFC7D928B93}";
        /// <summary>
        /// GUID DID for interface IEDMRawSearchValuesForParametersResult
        /// </summary>
        public const string IEDMRawSearchValuesForParametersResultGuid = "{BE8F3ECE-3A0C-488B-9D21-C413C5DC2460}";
        /// <summary>
        /// GUID DID for interface IEDMSearchFilter
        /// </summary>
        public const string IEDMSearchFilterGuid = "{19345FDC-2178-4110-A63F-67AFB03B3986}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncRawSearchValuesForParametersResult
        /// </summary>
        public const string IEDMAsyncRawSearchValuesForParametersResultGuid = "{20E87D6A-6B8D-4055-BC97-218E97A0F2C6}";
        /// <summary>
        /// GUID DID for interface IAspectPlugin
        /// </summary>
        public const string IAspectPluginGuid = "{3816A0EF-385B-4D57-B8F4-DB6CF4FF9EDA}";
        /// <summary>
        /// GUID DID for interface IAspectPluginEnumerator
        /// </summary>
        public const string IAspectPluginEnumeratorGuid = "{A05D56BF-AF62-4B80-9D92-6DFB8849381A}";
        /// <summary>
        /// GUID DID for interface IRevisionAspectManager
        /// </summary>
        public const string IRevisionAspectManagerGuid = "{3C9AF73D-39C8-4798-8820-E929F926AB90}";
        /// <summary>
        /// GUID DID for interface IEDMSTag
        /// </summary>
        public const string IEDMSTagGuid = "{F54F5E72-99C3-478B-A67C-46E200ECEA79}";
        /// <summary>
        /// GUID DID for interface IEDMSTags
        /// </summary>
        public const string IEDMSTagsGuid = "{67170654-7B85-4973-A730-5B591BBE06F8}";
        /// <summary>
        /// GUID DID for interface IReleasable
        /// </summary>
        public const string IReleasableGuid = "{15AEA319-D0B3-4CC3-826E-BD19F4A7C442}";
        /// <summary>
        /// GUID DID for interface IReleasableFolder
        /// </summary>
        public const string IReleasableFolderGuid = "{6AEE88FB-BF22-43C3-90AF-7FC70B88D21C}";
        /// <summary>
        /// GUID DID for interface IReleasableGroup
        /// </summary>
        public const string IReleasableGroupGuid = "{AB4D86D7-4155-451A-9168-514F2C20A593}";
        /// <summary>
        /// GUID DID for interface IBatchReleaseListener
        /// </summary>
        public const string IBatchReleaseListenerGuid = "{7C429BA8-7402-4E2E-A103-3FA7167A312D}";
        /// <summary>
        /// GUID DID for interface IBatchRelease
        /// </summary>
        public const string IBatchReleaseGuid = "{6DAB536A-081B-4444-8A14-8D7E9DE53ACA}";
        /// <summary>
        /// GUID DID for interface IAspectView
        /// </summary>
        public const string IAspectViewGuid = "{959B259C-FB7A-49DD-9890-279731EED3F4}";
        /// <summary>
        /// GUID DID for interface IRevisionDetailsFrame
        /// </summary>
        public const string IRevisionDetailsFrameGuid = "{169572E7-60D1-4428-91DA-40901A2E6886}";
        /// <summary>
        /// GUID DID for interface IExternalRevisionDetailsFrame
        /// </summary>
        public const string IExternalRevisionDetailsFrameGuid = "{E9742B32-08F3-41FA-A0CE-A0816A684AA5}";
        /// <summary>
        /// GUID DID for interface INotificationTransmiter
        /// </summary>
        public const string INotificationTransmiterGuid = "{05ED6F51-A778-488D-8712-CA6DC10238BC}";
        /// <summary>
        /// GUID DID for interface IVaultExplorerNotification
        /// </summary>
        public const string IVaultExplorerNotificationGuid = "{414638C1-780F-4CF3-8B05-3F4835D7CC81}";
        /// <summary>
        /// GUID DID for interface IVENBroadcaster
        /// </summary>
        public const string IVENBroadcasterGuid = "{CEF9328F-415F-4E53-9AF2-2DB490B00095}";
        /// <summary>
        /// GUID DID for interface IVENManager
        /// </summary>
        public const string IVENManagerGuid = "{EF6DCC3A-D8B1-460F-9245-7FAC6E240363}";
        /// <summary>
        /// GUID DID for interface IReleasedItemFormModalActionFactoriesAccessible
        /// </summary>
        public const string IReleasedItemFormModalActionFactoriesAccessibleGuid = "{0DA6CD8D-C8ED-4E7D-B3BF-6EDB16E4735A}";
        /// <summary>
        /// GUID DID for interface IULBTagFamily
        /// </summary>
        public const string IULBTagFamilyGuid = "{B7C2B111-EB55-4723-B7E1-1145C453119C}";
        /// <summary>
        /// GUID DID for interface IULBTag
        /// </summary>
        public const string IULBTagGuid = "{676CC4CF-3CDF-447E-AA7C-7CCC7D0FDF8A}";
        /// <summary>
        /// GUID DID for interface IULBItemTag
        /// </summary>
        public const string IULBItemTagGuid = "{EF5A0598-3A9F-45EE-919F-57C76C2A0320}";
        /// <summary>
        /// GUID DID for interface IULBTagFamiliesResult
        /// </summary>
        public const string IULBTagFamiliesResultGuid = "{53222C73-E671-4162-A4F0-6B543D7DC758}";
        /// <summary>
        /// GUID DID for interface IULBTagsResult
        /// </summary>
        public const string IULBTagsResultGuid = "{5B3A97EA-4DA8-4420-97AB-D328A07C2ED5}";
        /// <summary>
        /// GUID DID for interface IULBItemTagsResult
        /// </summary>
        public const string IULBItemTagsResultGuid = "{18A7F627-FE8E-47D9-A7BB-EA459E048602}";
        /// <summary>
        /// GUID DID for interface IFolderAspectPlugin
        /// </summary>
        public const string IFolderAspectPluginGuid = "{29585CA5-600B-415C-B6B2-398D1384A8CC}";
        /// <summary>
        /// GUID DID for interface IFolderAspectPluginEnumerator
        /// </summary>
        public const string IFolderAspectPluginEnumeratorGuid = "{BB4F6C3F-28BF-474D-91D3-29826DE53598}";
        /// <summary>
        /// GUID DID for interface IReleasedItemForm
        /// </summary>
        public const string IReleasedItemFormGuid = "{472E1C5F-DEDC-4B5F-B5E4-F6ECC5B84080}";
        /// <summary>
        /// GUID DID for interface IModalAction
        /// </summary>
        public const string IModalActionGuid = "{63D3800B-5A45-4CC7-8BA6-B584E2D4CEDC}";
        /// <summary>
        /// GUID DID for interface IFolderModalAction
        /// </summary>
        public const string IFolderModalActionGuid = "{E217940A-9B5D-4D50-9D58-F510461EA16E}";
        /// <summary>
        /// GUID DID for interface IFolderDetailsFrame
        /// </summary>
        public const string IFolderDetailsFrameGuid = "{C1AE2E7E-23E7-4E92-9AED-02B7059C5691}";
        /// <summary>
        /// GUID DID for interface IFolderAspectView
        /// </summary>
        public const string IFolderAspectViewGuid = "{26C3E7DF-9722-4027-B80B-2B068E121168}";
        /// <summary>
        /// GUID DID for interface IExternalFolderAspectView
        /// </summary>
        public const string IExternalFolderAspectViewGuid = "{36968FC9-9D2A-46E8-98E4-6CC40455F1FB}";
        /// <summary>
        /// GUID DID for interface IFolderAspectManager
        /// </summary>
        public const string IFolderAspectManagerGuid = "{FE52CF15-BB21-488A-8CA9-CD0C4AAF7C5B}";
        /// <summary>
        /// GUID DID for interface IExternalFolderDetailsFrame
        /// </summary>
        public const string IExternalFolderDetailsFrameGuid = "{ACDAD3D0-E967-427D-B62D-F55AE7B8A478}";
        /// <summary>
        /// GUID DID for interface IFolderSelectionHandler
        /// </summary>
        public const string IFolderSelectionHandlerGuid = "{4B00A5FD-3170-4EBC-8C93-092D77B3EAE2}";
        /// <summary>
        /// GUID DID for interface ICustomForm
        /// </summary>
        public const string ICustomFormGuid = "{0F83F60A-B138-4057-AE06-7DA7A5C8F4D7}";
        /// <summary>
        /// GUID DID for interface IVaultExplorerForm
        /// </summary>
        public const string IVaultExplorerFormGuid = "{6190020A-F6E6-43C9-A66E-D101507B8FCB}";
        /// <summary>
        /// GUID DID for interface IWideStrings
        /// </summary>
        public const string IWideStringsGuid = "{CB59F8CD-9D45-423C-BFF9-ECF219A33423}";
        /// <summary>
        /// GUID DID for interface IVENFolderItemsSelectionChanged
        /// </summary>
        public const string IVENFolderItemsSelectionChangedGuid = "{88A7CE93-3B03-4EF1-B46D-3935F8DFB88E}";
        /// <summary>
        /// GUID DID for interface IVENFolderRefresh
        /// </summary>
        public const string IVENFolderRefreshGuid = "{9B98BD01-6206-44C2-A710-C15B504FA2E0}";
        /// <summary>
        /// GUID DID for interface IVENFolderItemsLoaded
        /// </summary>
        public const string IVENFolderItemsLoadedGuid = "{4DDC2865-838D-4FE3-B460-1740E26DC411}";
        /// <summary>
        /// GUID DID for interface IVENFolderEmptyView
        /// </summary>
        public const string IVENFolderEmptyViewGuid = "{36DC6CD3-ECAF-4FDB-8A2D-EBA5C3368D40}";
        /// <summary>
        /// GUID DID for interface IVENFolderItemsDblClick
        /// </summary>
        public const string IVENFolderItemsDblClickGuid = "{B46081AF-112A-4327-8B59-DC10EC6A59B7}";
        /// <summary>
        /// GUID DID for interface IVENManagerRefreshView
        /// </summary>
        public const string IVENManagerRefreshViewGuid = "{A99214F3-065B-4D4A-B393-A452549564C8}";
        /// <summary>
        /// GUID DID for interface IVENManagerSaveState
        /// </summary>
        public const string IVENManagerSaveStateGuid = "{02A1067F-8D08-4C0E-9C85-F560BBC8B4D1}";
        /// <summary>
        /// GUID DID for interface IVENRevisionVaultAction
        /// </summary>
        public const string IVENRevisionVaultActionGuid = "{7BE16A31-BA0E-4B34-BAC3-AE1B2B46C9DD}";
        /// <summary>
        /// GUID DID for interface IVENRevisionRefreshFolder
        /// </summary>
        public const string IVENRevisionRefreshFolderGuid = "{99F6D175-0E35-4059-B101-E719F8E99EF3}";
        /// <summary>
        /// GUID DID for interface IVENAddNavigationWayPoint
        /// </summary>
        public const string IVENAddNavigationWayPointGuid = "{8198B856-844C-46A0-AA91-72DA4F315F42}";
        /// <summary>
        /// GUID DID for interface IVENAddFolderListToForceRefresh
        /// </summary>
        public const string IVENAddFolderListToForceRefreshGuid = "{BDC189C3-F7D7-4B06-90B1-D0BF8E88EFDA}";
        /// <summary>
        /// GUID DID for interface IVaultExplorerServer
        /// </summary>
        public const string IVaultExplorerServerGuid = "{04AD0EE6-B586-49E0-BEC8-01802676EB44}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskExt
        /// </summary>
        public const string IEDMSTaskExtGuid = "{C52160DE-935F-4794-A13F-5D46E812251A}";
        /// <summary>
        /// GUID DID for interface IEDMSPairWideString
        /// </summary>
        public const string IEDMSPairWideStringGuid = "{76147E2F-7B18-417A-A397-DBFE2300E9DD}";
        /// <summary>
        /// GUID DID for interface IEDMSDictionaryWideString
        /// </summary>
        public const string IEDMSDictionaryWideStringGuid = "{6B123B22-A457-4DB1-AB76-212780FD144B}";
        /// <summary>
        /// GUID DID for interface IEDMSSettingsService
        /// </summary>
        public const string IEDMSSettingsServiceGuid = "{99B1CEC9-471E-4ABF-8344-D39D918D2501}";
        /// <summary>
        /// GUID DID for interface IModalActionFactory
        /// </summary>
        public const string IModalActionFactoryGuid = "{C13D750D-30CD-45D7-9E88-123B321D3ACA}";
        /// <summary>
        /// GUID DID for interface IReleasedItemFormFactory
        /// </summary>
        public const string IReleasedItemFormFactoryGuid = "{1A587939-7722-4BDE-8F1A-29452658B9AB}";
        /// <summary>
        /// GUID DID for interface IEDMSearchConditionRangeQuery
        /// </summary>
        public const string IEDMSearchConditionRangeQueryGuid = "{A48C4AA3-D210-45C2-AE52-FE92F709C3B8}";
        /// <summary>
        /// GUID DID for interface IIntegers
        /// </summary>
        public const string IIntegersGuid = "{D662507A-EFF0-42F8-9FD9-D59E2209F144}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskState
        /// </summary>
        public const string IEDMSTaskStateGuid = "{D42283DE-8EA5-4966-846C-74DF5020EE56}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskStateList
        /// </summary>
        public const string IEDMSTaskStateListGuid = "{7E89E1E9-C36B-4A2F-AE0F-47F781F50E33}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAllowedAssigns
        /// </summary>
        public const string IEDMSTaskAllowedAssignsGuid = "{9CA1169F-C516-4792-B14B-694A072874D8}";
        /// <summary>
        /// GUID DID for interface IEDMSSearchTemplate
        /// </summary>
        public const string IEDMSSearchTemplateGuid = "{602E4079-6AEC-4488-A435-9198066A3548}";
        /// <summary>
        /// GUID DID for interface IEDMSSearchTemplateSharing
        /// </summary>
        public const string IEDMSSearchTemplateSharingGuid = "{DE0C08B8-E1F9-437D-A715-50D16BB20185}";
        /// <summary>
        /// GUID DID for interface IEDMSSearchTemplatesService
        /// </summary>
        public const string IEDMSSearchTemplatesServiceGuid = "{70F47171-DF8B-4ADD-90D6-2A2700C4BB2D}";
        /// <summary>
        /// GUID DID for interface IParameterValueConvertorFactory
        /// </summary>
        public const string IParameterValueConvertorFactoryGuid = "{0093659A-FFD4-4443-B5DB-B5E2235CC37E}";
        /// <summary>
        /// GUID DID for interface IEDMRawSearchValuesForTypedParametersResult
        /// </summary>
        public const string IEDMRawSearchValuesForTypedParametersResultGuid = "{834C9015-7CF3-4496-9D3B-97C1DDE4B3A0}";
        /// <summary>
        /// GUID DID for interface IEDMAsyncRawSearchValuesForTypedParametersResult
        /// </summary>
        public const string IEDMAsyncRawSearchValuesForTypedParametersResultGuid = "{E5C3D2FB-95F6-4580-B05C-EA0E27EC5FDF}";
        /// <summary>
        /// GUID DID for interface IEDesignDataPanelView
        /// </summary>
        public const string IEDesignDataPanelViewGuid = "{45222417-361F-4C68-AEB3-B84E668F48F1}";
        /// <summary>
        /// GUID DID for interface IEDesignDataCommands
        /// </summary>
        public const string IEDesignDataCommandsGuid = "{2FB6ED6F-D313-4472-99BE-92A4602D0632}";
        /// <summary>
        /// GUID DID for interface IReleaseVaultPanelView
        /// </summary>
        public const string IReleaseVaultPanelViewGuid = "{C8F8AB57-6339-4246-B217-6ABFEC8AE0F0}";
        /// <summary>
        /// GUID DID for interface IModalActionBrowseEditFolder
        /// </summary>
        public const string IModalActionBrowseEditFolderGuid = "{553F0CA1-89D0-41A6-A69D-BF9E87D1DD53}";
        /// <summary>
        /// GUID DID for interface IModalActionMoveFolder
        /// </summary>
        public const string IModalActionMoveFolderGuid = "{62475487-F9CA-4B2E-984A-9CAEFD9D95F1}";
        /// <summary>
        /// GUID DID for interface IEDMSSimpleParameter
        /// </summary>
        public const string IEDMSSimpleParameterGuid = "{DF5B9B2B-4FA3-4F50-9B0F-791BA7778409}";
        /// <summary>
        /// GUID DID for interface IEDMSSimpleParameters
        /// </summary>
        public const string IEDMSSimpleParametersGuid = "{5E3D64C9-29CB-4FD4-A02D-23EAB6B925A0}";
        /// <summary>
        /// GUID DID for interface IModalActionMoveItem
        /// </summary>
        public const string IModalActionMoveItemGuid = "{71CAEA76-7E73-42CF-8420-0705B8FEA3CA}";
        /// <summary>
        /// GUID DID for interface IVENFolderItemRevisionPlace
        /// </summary>
        public const string IVENFolderItemRevisionPlaceGuid = "{96AE28B6-2820-45EC-852D-B75F3A70AE32}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskStreamItemChange
        /// </summary>
        public const string IEDMSTaskStreamItemChangeGuid = "{49D6137C-8390-4BEC-8572-7B51DA8DE8F2}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskStreamItemChangeList
        /// </summary>
        public const string IEDMSTaskStreamItemChangeListGuid = "{2C6A8EFA-2C9C-4A7C-BDAE-64786E4235EA}";
        /// <summary>
        /// GUID DID for interface IEDMSTaskAttachment
        /// </summary>
        public const string IEDMSTaskAttachmentGuid = "{B35AAEF3-DD2A-4E93-A871-07FD3979C1C2}";
        /// <summary>
        /// GUID DID for interface IEDMSPlmSyncService
        /// </summary>
        public const string IEDMSPlmSyncServiceGuid = "{36604F59-2F7C-48BF-9199-70618B9E64DC}";
        /// <summary>
        /// GUID DID for interface IHRIDGenerator
        /// </summary>
        public const string IHRIDGeneratorGuid = "{0A5FCB7B-7894-41A2-AFD9-DDB3EFE5D1E6}";
        /// <summary>
        /// GUID DID for interface IGeneratorRegistry
        /// </summary>
        public const string IGeneratorRegistryGuid = "{85786160-E9B8-4833-B375-7C22FEABA3D6}";
        /// <summary>
        /// GUID DID for interface IVaultAcquisitionServer
        /// </summary>
        public const string IVaultAcquisitionServerGuid = "{6C5EC9D4-9226-4779-A832-F756BB00096F}";
        /// <summary>
        /// GUID DID for interface IDXPFileBOM
        /// </summary>
        public const string IDXPFileBOMGuid = "{65719150-FE10-4639-A345-B2BCAD130E2B}";
        /// <summary>
        /// GUID DID for interface IDXPBomReader
        /// </summary>
        public const string IDXPBomReaderGuid = "{438BCC31-7EE2-4A04-BDD3-84E7E7FA9CAE}";
        /// <summary>
        /// GUID DID for interface IEDMSPermissionSetWrapper
        /// </summary>
        public const string IEDMSPermissionSetWrapperGuid = "{2752E36F-C3E3-4A4E-9470-369E45E9A56F}";
        /// <summary>
        /// GUID DID for interface IRevisionAppectRegistry
        /// </summary>
        public const string IRevisionAppectRegistryGuid = "{C0A83CA7-50B6-40E0-A46C-7E5BEFC9E4DC}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionLinkType
        /// </summary>
        public const string IULBItemRevisionLinkTypeGuid = "{DEBA8E70-4705-4837-A623-553312FE6429}";
        /// <summary>
        /// GUID DID for interface IULBItemRevisionLinkTypesResult
        /// </summary>
        public const string IULBItemRevisionLinkTypesResultGuid = "{79A3CCE2-08A0-48A1-8AB5-DC53C111A08A}";
        /// <summary>
        /// GUID DID for interface IServerInternalOptionsManager
        /// </summary>
        public const string IServerInternalOptionsManagerGuid = "{BED3328D-25B4-4546-863A-E9B466407522}";
        /// <summary>
        /// GUID DID for interface IServerInternalOptions
        /// </summary>
        public const string IServerInternalOptionsGuid = "{D643CE6B-4734-476E-A9F4-54E1CD13F242}";
        /// <summary>
        /// GUID DID for interface IOptionsFormDataManagerExt
        /// </summary>
        public const string IOptionsFormDataManagerExtGuid = "{BA0FDD4E-5ACE-4E93-8E4C-6625CE604DEB}";
        /// <summary>
        /// GUID DID for interface IEDMReleaseLibrarySilentResult
        /// </summary>
        public const string IEDMReleaseLibrarySilentResultGuid = "{F02B97A8-F5A5-4E16-854B-B945B49D20D3}";
    }
}
