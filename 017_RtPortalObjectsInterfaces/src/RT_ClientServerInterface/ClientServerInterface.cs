using System;
using System.Runtime.InteropServices;

// Core host API (client, server modules, documents, views, options, notifications); members are those the code calls.
namespace RT_ClientServerInterface
{
    /// <summary>
    /// The host application: documents, servers (plug-in modules), views, options and notifications.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4C11EF71-6297-4E2B-90D1-7F5F1A9E2ADE")]
    public interface IClient
    {
        /// <summary>The technology sets of the licence in use, comma separated; the count comes back in argCount.</summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTechnologySets(ref uint argCount);
        void AddServerView(RT_ClientServerInterface.IServerView argView);
        void BroadcastNotification(RT_ClientServerInterface.INotification argNotification);
        void CloseDocument(RT_ClientServerInterface.IServerDocument argDocument);
        void DisableServerNotificationHandler(RT_ClientServerInterface.INotificationHandler argHandler);
        void DispatchNotification(RT_ClientServerInterface.IServerModule argSchServerModule, RT_ClientServerInterface.INotification argNotification);
        void DisplayDocsTogetherForCompare();
        RT_ClientServerInterface.IClientAPI_Interface GetClientAPI();
        int GetCount();
        RT_ClientServerInterface.IServerDocumentView GetCurrentView();
        RT_ClientServerInterface.IDXPMelnotroPortal GetDXPMelnotroPortal();
        RT_ClientServerInterface.IDXPWorkSpace GetDXPWorkspace();
        RT_ClientServerInterface.IServerDocument GetDocumentByPath([MarshalAs(UnmanagedType.BStr)] string argPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentCaptionFromDocumentPath([MarshalAs(UnmanagedType.BStr)] string argFilePath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentKindFromDocumentFileName([MarshalAs(UnmanagedType.BStr)] string argDocumentFileName, [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentKindFromDocumentPath([MarshalAs(UnmanagedType.BStr)] string argPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentKindFromDocumentPathEx([MarshalAs(UnmanagedType.BStr)] string argFilename, [MarshalAs(UnmanagedType.BStr)] ref string argDummy);
        RT_ClientServerInterface.IDocumentPreviewManager GetDocumentPreviewManager();
        RT_ClientServerInterface.IGUIManager GetGUIManager();
        RT_ClientServerInterface.IInternalOptions GetInternalOptions();
        RT_ClientServerInterface.IMacroManager GetMacroManager();
        RT_ClientServerInterface.INavigationSystem GetNavigationSystem();
        RT_ClientServerInterface.IOptionsManager GetOptionsManager();
        RT_ClientServerInterface.IPluginsRegistry GetPluginsRegistry();
        RT_ClientServerInterface.ISecurityServerManager GetSecurityServerManager();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProductName();
        System.IntPtr GetRealMainWindowHandle();
        RT_ClientServerInterface.IServerModule GetServerModule(int argIndex);
        RT_ClientServerInterface.IServerModule GetServerModuleByName([MarshalAs(UnmanagedType.BStr)] string argName);
        RT_ClientServerInterface.IServerWindowKind GetWindowKindByName([MarshalAs(UnmanagedType.BStr)] string argDocumentKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool InRecoverySave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInitialized();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsQuitting();
        RT_ClientServerInterface.IServerDocument OpenDocument([MarshalAs(UnmanagedType.BStr)] string argKind, [MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_ClientServerInterface.IServerDocument OpenDocumentShowOrHide([MarshalAs(UnmanagedType.BStr)] string argKind, [MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.I1)] bool argShow);
        RT_ClientServerInterface.IProductInfo ProductInfo();
        void RegisterNotificationHandler(RT_ClientServerInterface.INotificationHandler argHandler);
        void RemoveServerView(RT_ClientServerInterface.IServerView argServerView);
        void ShowDocument(RT_ClientServerInterface.IServerDocument argDocument);
        [return: MarshalAs(UnmanagedType.I1)]
        bool StartServer([MarshalAs(UnmanagedType.BStr)] string argName);
        void UnregisterNotificationHandler(RT_ClientServerInterface.INotificationHandler argHandler);
    }

    /// <summary>
    /// A server (plug-in module): creates documents and views, runs its commands and receives notifications.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CF7702C4-5044-49E3-BE46-37B9F8FB8203")]
    public interface IServerModule
    {
        void ApplicationIdle();
        void ReceiveNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification);
        IServerDocument CreateDocument([In, MarshalAs(UnmanagedType.BStr)] string argKind, [In, MarshalAs(UnmanagedType.BStr)] string argFileName);
        void DestroyDocument([In, MarshalAs(UnmanagedType.Interface)] IServerDocument argDocument);
        IClient GetClient();
        ICommandLauncher GetCommandLauncher();
        int GetDocumentCount();
        IServerDocument GetDocuments(int argIndex);
        IntPtr GetHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModuleName();
        IProcessControl GetProcessControl();
        int GetViewCount();
        IServerView GetViews(int argIndex);
        IDocumentOptionsView CreateOptionsView([In, MarshalAs(UnmanagedType.BStr)] string argName);
        IServerView CreateServerView([In, MarshalAs(UnmanagedType.BStr)] string argName);
        IServerDocumentView CreateServerDocView([In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.Interface)] IServerDocument argDocument);
        void RemoveServerView([In, MarshalAs(UnmanagedType.Interface)] IServerView argView);
        void AddServerView([In, MarshalAs(UnmanagedType.Interface)] IServerView argView);
        IServerDocument CreateDocumentShowOrHide([In, MarshalAs(UnmanagedType.BStr)] string argKind, [In, MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.I1)] bool argShowInTree);
        IServerDocument GetShadowDocument([In, MarshalAs(UnmanagedType.BStr)] string argFileName);
    }

    /// <summary>
    /// A document opened by a server module; the host loads, saves and closes it through this.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("AFC2251E-CC50-4C65-B58F-4C87F5F19584")]
    public interface IServerDocument : IServerDocumentOrView
    {
        void AddView(RT_ClientServerInterface.IServerDocumentView argView);
        void NotifyModified();
        void SetModified([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsShown([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetBeingClosed([MarshalAs(UnmanagedType.I1)] bool argValue);
        void Focus();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DoFileLoad();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DoFileSave([MarshalAs(UnmanagedType.BStr)] string argKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsReload();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCanClose();
        int GetCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetFileName([MarshalAs(UnmanagedType.BStr)] string argFileName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetKind();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetModified();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsShown();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetBeingClosed();
        double GetFileModifiedDate();
        void UpdateModifiedDate();
        RT_ClientServerInterface.IServerModule GetServerModule();
        RT_ClientServerInterface.IServerDocumentView GetView(int viewIndex);
        RT_ClientServerInterface.IServerDocumentView GetViewByName([MarshalAs(UnmanagedType.BStr)] string argViewName);
        void NotifyViews(RT_ClientServerInterface.INotification argNotification);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSupportsOwnSave();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContextHelpTopicName();
        void SetFileModifiedDate(double argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool WarnIfOwnedByOther(RT_ClientServerInterface.TFileOwnershipWarningLevel argWarningLevel);
        void AcquireFileOwnership();
        void ReleaseFileOwnership();
        void AcquireDataFileHandle();
        void ReleaseDataFileHandle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool OwnsFile();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DoSafeFileSave([MarshalAs(UnmanagedType.BStr)] string argKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool DoSafeChangeFileNameAndSave([MarshalAs(UnmanagedType.BStr)] string argNewFileName, [MarshalAs(UnmanagedType.BStr)] string argKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CreateSnippetFile(RT_ClientServerInterface.IServerDocumentView argView, [MarshalAs(UnmanagedType.BStr)] string argSnippetFilePath, RT_ClientServerInterface.TSnippetCreationMode argMode, [MarshalAs(UnmanagedType.I1)] bool argContextSensitive);
        void ZoomSnippetContents();
        RT_ClientServerInterface.IServerDocumentView GetSnippetView();
        void PlaceSnippet([MarshalAs(UnmanagedType.BStr)] string argSnippetAddress, RT_ClientServerInterface.IServerDocumentView argView);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanPlaceSnippet([MarshalAs(UnmanagedType.BStr)] string argSnippetPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanCreateSnippet(RT_ClientServerInterface.IServerDocumentView argView, RT_ClientServerInterface.TSnippetCreationMode argMode, [MarshalAs(UnmanagedType.I1)] bool argContextSensitive);
        void DocumentDirectoryChanged();
        double GetDocumentModifiedDate();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CompareWithShadow(RT_ClientServerInterface.IServerDocument argShadowDoc, RT_ClientServerInterface.IServerView argCompareView);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOpenDocumentId();
        void RemoveView(RT_ClientServerInterface.IServerDocumentView argView);
    }

    /// <summary>
    /// Second document interface: the name shown for a document made of several files.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServerDocument2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDisplayName();
        void SetDisplayName([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    /// <summary>
    /// A view (panel or form) owned by a server module.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E41CD335-2DA9-45DA-84BB-7A2065F0E107")]
    public interface IServerView
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetViewName();
    }

    /// <summary>
    /// A view showing a document.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CBB0773D-D227-45E6-8479-0C6BB13DC8D3")]
    public interface IServerDocumentView : IServerView, IServerDocumentOrView
    {
        RT_ClientServerInterface.IServerDocument GetOwnerDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetViewName();
        void ReceiveNotification(RT_ClientServerInterface.INotification argNotification);
        System.IntPtr GetHandle();
    }

    /// <summary>
    /// A document or a view of one: what a server's process control brackets an edit of.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServerDocumentOrView
    {
    }

    /// <summary>
    /// A form the host docks in its windows.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("85961389-4EF1-4825-837C-ACB084EAD26D")]
    public interface IExternalForm
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4BAA917E-1FFF-4381-9A43-24952D1796B1")]
    public interface IExternalFormHolder
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7786EE64-CE9F-4D1B-8CFB-69D04D529848")]
    public interface IDocumentOptionsView
    {
    }

    /// <summary>
    /// A message the host and the modules broadcast to each other.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("467DF16E-5433-43C2-8B16-7A64603811F2")]
    public interface INotification
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITypedNotification : INotification
    {
        int GetNotificationCode();
        object GetNotificationData();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNotificationType();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentNotification : INotification
    {
        int GetCode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        RT_ClientServerInterface.IServerDocument GetServerDocument();

        /// <summary>Document notification codes by the names the Version Control panel uses.</summary>
        public static class IDocumentCode
        {
            public const int DOC_CLOSING = 2;
            public const int DOC_ACTIVATED = 3;
            public const int DOC_FOCUSED = 1;
            public const int DOC_SAVEASSUCCESS = 4;
            public const int DOC_SAVING = 10;
            public const int DOC_NEWDOCUMENT = 36;
            public const int DOC_READONLYSTATECHANGED = 300;
            public const int DOC_RESOURCECHANGED = 301;
        }
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISystemNotification : INotification
    {
        int GetCode();

        /// <summary>System notification codes by the names the Version Control panel uses.</summary>
        public static class ISysCode
        {
            public const int SYS_PREFERENCESWASSAVED = 1;
        }
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IViewNotification : INotification
    {
        int GetCode();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModuleNotification : INotification
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModuleName();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4A034642-D79F-4203-B159-9B53757CEEB6")]
    public interface INotificationHandler
    {
        void HandleNotification(RT_ClientServerInterface.INotification argNotification);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B3F5F50A-C728-462B-8C35-0AF07AEFE6D5")]
    public interface ICommandLauncher
    {
        void GetCommandState(System.Text.StringBuilder argCommand, System.Text.StringBuilder argParameters, RT_ClientServerInterface.IServerDocumentView argView, [MarshalAs(UnmanagedType.I1)] ref bool argEnabled, [MarshalAs(UnmanagedType.I1)] ref bool argChecked, [MarshalAs(UnmanagedType.I1)] ref bool argVisible, System.Text.StringBuilder argCaption, System.Text.StringBuilder argImageFile);
        void LaunchCommand(System.Text.StringBuilder argCommand, System.Text.StringBuilder argParameters, int argLength, RT_ClientServerInterface.IServerDocumentView argView);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8452C443-703F-4881-B7AC-C33550794AA6")]
    public interface IProcessLauncher
    {
        void GetCommandState(System.Text.StringBuilder argProcess, System.Text.StringBuilder argParameters, RT_ClientServerInterface.IServerDocumentView argView, [MarshalAs(UnmanagedType.I1)] ref bool argEnabled, [MarshalAs(UnmanagedType.I1)] ref bool argChecked, [MarshalAs(UnmanagedType.I1)] ref bool argVisible, System.Text.StringBuilder argCaption, System.Text.StringBuilder argImageFile);
        void PostMessage(System.Text.StringBuilder argProcess, System.Text.StringBuilder argParameters, int argLength, RT_ClientServerInterface.IServerDocumentView argView);
        void SendMessage(System.Text.StringBuilder argProcess, System.Text.StringBuilder argParameters, int argLength, RT_ClientServerInterface.IServerDocumentView argView);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BAF46BDA-19A1-4848-BFAC-2BEC078C8911")]
    public interface IProcessControl
    {
        /// <summary>Brackets edits of a document, or of the document a view shows.</summary>
        void PostProcess(RT_ClientServerInterface.IServerDocumentOrView argDocument, System.Text.StringBuilder argParameters);
        void PreProcess(RT_ClientServerInterface.IServerDocumentOrView argDocument, System.Text.StringBuilder argParameters);
        /// <summary>Brackets edits of a server's own document (e.g. a schematic sheet) given with its parameters as text.</summary>
        void PostProcess(object argDocument, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        void PreProcess(object argDocument, [MarshalAs(UnmanagedType.BStr)] string argParameters);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5F7B1C66-1067-4C15-9A29-33456D35C45E")]
    public interface IClientAPI_Interface
    {
        RT_AnalyticsMonitorInterface.IAnalyticsMonitor GetAnalyticsMonitor();
        RT_LoggerInterfaces.ILogManager GetLogManager();
        RT_NetworkActivityMonitor.INetworkActivityMonitor GetNetworkActivityMonitor();
        RT_ClientServerInterface.IOptionsManager GetOptionsManager();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPrevSettings_SpecialFolder_MelnotroApplicationData(int argPreviousVersionIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPrevSettings_SpecialKey_SoftwareMelnotroAppDXP(int argArgPreviousVersionIndex);
        RT_ClientServerInterface.IUIDialogManager GetUIDialogManager();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsMelnotroViewer();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_DesignTemplates();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_ExportPreferences();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroApplicationData();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroExtensions();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroHelp();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroSystem();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroSystemButtons();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroSystemDocumentImages();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroSystemTemplates();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MyDocuments();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContractedEnvironmentPath([MarshalAs(UnmanagedType.BStr)] string argPath);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetExpandedEnvironmentPath([MarshalAs(UnmanagedType.BStr)] string argGlobalRepositoryPath);
        IFeatureChecker GetFeatureChecker();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MelnotroAllUserApplicationData();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialFolder_MyDesigns();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SpecialKey_SoftwareMelnotroAppDXP();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C5CE4568-3135-4F54-BC6B-133F24EC3299")]
    public interface IOptionsManager
    {
        RT_ClientServerInterface.IOptionsReader GetOptionsReader([MarshalAs(UnmanagedType.BStr)] string argServerName, [MarshalAs(UnmanagedType.BStr)] string argFileName = "");
        RT_ClientServerInterface.IOptionsReader GetOptionsReader_FromIniFile([MarshalAs(UnmanagedType.BStr)] string argPath);
        RT_ClientServerInterface.IOptionsWriter GetOptionsWriter([MarshalAs(UnmanagedType.BStr)] string argServerName);
        RT_ClientServerInterface.IOptionsWriter GetOptionsWriter_ForIniFile([MarshalAs(UnmanagedType.BStr)] string argPath);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9BF6BDCA-E3A7-43F7-9068-CF5E90D5A15B")]
    public interface IOptionsReader
    {
        RT_CommonInterfaces.IStrings ReadAllValues([MarshalAs(UnmanagedType.BStr)] string argComponentName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ReadBoolean([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.I1)] bool argDefault);
        double ReadDouble([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, double argDefault);
        int ReadInteger([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, int argDefault);
        [return: MarshalAs(UnmanagedType.BStr)]
        string ReadString([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argDefault);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ValueExists([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7303D360-3ADF-4893-B138-1D00446FE9AA")]
    public interface IOptionsWriter
    {
        void EraseSection([MarshalAs(UnmanagedType.BStr)] string argSectionPath);
        void WriteBoolean([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void WriteDouble([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, double argValue);
        void WriteInteger([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, int argValue);
        void WriteString([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInternalOptions
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool OptionExists([MarshalAs(UnmanagedType.BStr)] string argName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ReadBoolean([MarshalAs(UnmanagedType.BStr)] string argName);
        int ReadInteger([MarshalAs(UnmanagedType.BStr)] string argName);
        void RegisterBoolean([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.I1)] bool argDefault, [MarshalAs(UnmanagedType.BStr)] string argDescription);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A0686DF3-2C65-4875-947F-DE69A3B16E2A")]
    public interface IGUIManager
    {
        /// <summary>The actions of a host menu tree, by the tree's resource name (null when the host has no such tree).</summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ClientServerInterface.IExternalActionItemList GetActionListFromTree([MarshalAs(UnmanagedType.BStr)] string argTreeName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool AddKeyToBuffer(ushort argKeyID, [MarshalAs(UnmanagedType.I1)] bool argLAlt, [MarshalAs(UnmanagedType.I1)] bool argLShift, [MarshalAs(UnmanagedType.I1)] bool argLCtrl);
        void BeginDragDrop(object argDragList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanResizePanel([MarshalAs(UnmanagedType.BStr)] string argViewName);
        RT_ClientServerInterface.IProcessLauncherInfo GetActivePLByCommand([MarshalAs(UnmanagedType.BStr)] string argDocumentKind, [MarshalAs(UnmanagedType.BStr)] string argProcessLauncherId, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPanelIsOpen([MarshalAs(UnmanagedType.BStr)] string argViewName);
        void LaunchCurrentHotkey();
        void ResizePanel([MarshalAs(UnmanagedType.BStr)] string argViewName, int argWidth, int argHeight);
        void SetPanelDockedWidth([MarshalAs(UnmanagedType.BStr)] string argViewName, int argSHADOW_OFFSET);
        void SetPanelVisibleInCurrentForm([MarshalAs(UnmanagedType.BStr)] string argViewName, [MarshalAs(UnmanagedType.I1)] bool argVisible);
        [return: MarshalAs(UnmanagedType.BStr)]
        string StatusBar_GetState(int argIndex);
        void StatusBar_SetState(int argIndex, [MarshalAs(UnmanagedType.BStr)] string argText);
        void SetPanelActiveInCurrentForm([MarshalAs(UnmanagedType.BStr)] string argPanelId);
        void ShowTreeAsPopup([MarshalAs(UnmanagedType.BStr)] string argShowTreeAsPopupMenuKey);
        RT_ClientServerInterface.IExternalActionItemList GetActionItemsFromTree([MarshalAs(UnmanagedType.BStr)] string argTreeName);
        object ShowTreeAsPopupAt([MarshalAs(UnmanagedType.BStr)] string argContextMenuResourceId, Basic.TPoint argValue1); // return type not evident from the callers
        /// <summary>Registers a user command (a process of a server with parameters) under a name, with its shortcut.</summary>
        void RegisterUserProcessLauncher([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argProcess, [MarshalAs(UnmanagedType.BStr)] string argParameters,
            [MarshalAs(UnmanagedType.BStr)] string argCaption, [MarshalAs(UnmanagedType.BStr)] string argDescription, [MarshalAs(UnmanagedType.BStr)] string argImage,
            [MarshalAs(UnmanagedType.BStr)] string argShortcut, [MarshalAs(UnmanagedType.BStr)] string argShortcut2);
        void UnregisterUserProcessLauncher([MarshalAs(UnmanagedType.BStr)] string argName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A3485CBA-742A-4E23-A4FC-DDE1923F7069")]
    public interface IOptionsPage
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetModified();
        RT_ClientServerInterface.IOptionsFormDataManager OptionsFormDataManager();
        void PostEditControls();
        void SetDefaultState();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EB638AD9-EE76-4D7A-B441-2D22BDA9C7B9")]
    public interface IOptionsFormDataManager
    {
        void LoadSettingsFromFiles(RT_CommonInterfaces.IStrings argSettingsFiles, [MarshalAs(UnmanagedType.BStr)] string argDocumentsInstallPath);
        void LoadSettingsFromPreR10DXPPrefs([MarshalAs(UnmanagedType.BStr)] string argRegistryPath, [MarshalAs(UnmanagedType.BStr)] string argExtractedPath);
        void LoadSettingsFromPreviousVersion(int argPreviousVersionIndex);
        void SaveSettingsToFiles(RT_CommonInterfaces.IStrings argSettingsFiles);
    }

    /// <summary>
    /// Entry object of a plug-in assembly: the host hands it the client and gets the server module back.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPluginFactory
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3A674CCC-268A-48D5-A896-B7C140324242")]
    public interface IDXPWorkSpace
    {
        /// <summary>Places the vault's item revision in the active document (as the user would from the explorer).</summary>
        void DM_UseItemRevision([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argItemGUID, [MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUID, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_CreateNewDocument([MarshalAs(UnmanagedType.BStr)] string argDocumentKind);
        RT_ClientServerInterface.IDXPDocument DM_FocusedDocument();
        RT_ClientServerInterface.IDXPProject DM_FocusedProject();
        RT_ClientServerInterface.IDXPProject DM_FreeDocumentsProject();
        RT_ClientServerInterface.IDXPDocument DM_GetDocumentFromPath([MarshalAs(UnmanagedType.BStr)] string argFile);
        RT_ClientServerInterface.IDXPProject DM_GetProjectFromPath([MarshalAs(UnmanagedType.BStr)] string argPath);
        rt_basic.ILocalHistoryManager DM_LocalHistoryManager();
        RT_ClientServerInterface.IDXPMessagesManager DM_MessagesManager();
        RT_ClientServerInterface.IDXPWorkspacePreferences DM_Preferences();
        int DM_ProjectCount();
        RT_ClientServerInterface.IDXPProject DM_Projects(int argI);
        void DM_ShowMessageView();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_WorkspaceFileName();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0A4E7942-5470-40D2-B007-DBCF7439B6BC")]
    public interface IDXPProject
    {
        void DM_AddControlPanel([MarshalAs(UnmanagedType.BStr)] string argFileName);
        void DM_AddSourceDocument([MarshalAs(UnmanagedType.BStr)] string argNewFile);
        int DM_GeneratedDocumentCount();
        RT_ClientServerInterface.IDXPDocument DM_GeneratedDocuments(int argIndex);
        RT_ClientServerInterface.IDXPDocument DM_GetDocumentFromPath([MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_VcsInterfaces.IVcsProject DM_GetVCSProject();
        int DM_LogicalDocumentCount();
        RT_ClientServerInterface.IDXPDocument DM_LogicalDocuments(int argIndex);
        int DM_OwnedProjectCount();
        RT_ClientServerInterface.IDXPProject DM_OwnedProjects(int argI);
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ProjectFullPath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ProjectFileName();
        void DM_RemoveSourceDocument([MarshalAs(UnmanagedType.BStr)] string argOldFile);
        void DM_SetParameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);
        void DM_RemoveParameter(int argIndex);
        void DM_SetVCSProject(RT_VcsInterfaces.IVcsProject argVcsProject);
        object DM_DataModel(); // return type not evident from the callers
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_GetOutputPath();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_ManagedProjectGUID();
        void DM_RefreshInWorkspaceForm();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VaultHRID();
        TWriteAccessState DM_WriteAccessState();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsActive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DM_IsSharedWithMe();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_VaultGUID();
    }

    /// <summary>What the user may do with a managed project on its server.</summary>
    public enum TWriteAccessState
    {
        WriteAccessFull,
        WriteAccessRead,
        WriteAccessNone,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("58C12737-93B9-4373-B84A-96DA91B47130")]
    public interface IDXPDocument
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_FullPath();
        RT_ClientServerInterface.IDXPProject DM_Project();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DM_DocumentKind();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("62F9705E-A5CE-4A4B-8210-ECC493DF68D5")]
    public interface IProductInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPCBDocumentKind();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValue([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsUIFeature([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.I1)] bool argValue1);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TryGetValue([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argMelnotro365UrlLocalizationResourceName, [MarshalAs(UnmanagedType.BStr)] out string argA365Url);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIManager
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BC1299CC-6AFB-45D7-B558-26913E90A53D")]
    public interface IDXPWorkspacePreferences
    {
        RT_ClientServerInterface.TFileOwnershipWarningLevel GetFileOwnership_WarningLevelSave();
        RT_ClientServerInterface.TFileOwnershipWarningLevel GetFileOwnership_WarningLevelOpen();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetFileOwnership_Enabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetFileOwnership_EnabledOutputDirectory();
    }

    /// <summary>
    /// Licence side of a server: whether the running licence covers a technology set.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServerSecurity
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsTechnologySetSupported([MarshalAs(UnmanagedType.BStr)] string argTechnologySet);
    }

    /// <summary>
    /// One entry of a primitive-defaults options page.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPrimitiveDefaultsItem
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCaption();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGroupName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetImageSource();
        object GetPrimitive();
        int GetUnitSystem();
    }


    public enum TErrorLevel
    {
        eErrorLevelNoReport,
        eErrorLevelWarning,
        eErrorLevelError,
        eErrorLevelFatal,
        // Names the callers use for these members.
        eError = eErrorLevelError,
        eFatal = eErrorLevelFatal,
        eInfo = 4,
        eLevelError = eErrorLevelError,
        eLevelFatalError = eErrorLevelFatal,
        eLevelNoReport = eErrorLevelNoReport,
        eLevelWarning = eErrorLevelWarning,
        eWarning = eErrorLevelWarning,
        CL_NONE = eErrorLevelNoReport,
        CL_ERROR = eErrorLevelError,
        CL_FATAL = eErrorLevelFatal,
    }

    public enum TFileOwnershipWarningLevel
    {
        ALWAYS = 0,
        WARNING_NONE = 1,
        eFileOwnershipWarningLevel_Dialog = 2,
        eFileOwnershipWarningLevel_Message = 3,
    }

    public enum TSnippetCreationMode
    {
    }

    /// <summary>
    /// Answer of a No/Yes/Cancel confirmation.
    /// </summary>
    public enum TDialogResult
    {
        eDialogResult_Yes,
        eDialogResult_No,
        eDialogResult_Cancel,
        // Names 028 uses for the answers of a Yes/No/Yes-to-all confirmation.
        RESULT_YES = eDialogResult_Yes,
        RESULT_NO = eDialogResult_No,
        RESULT_YESALL,
    }

    /// <summary>
    /// ResultOptionIndex written back by "WorkspaceManager:RunTaskDialog": the command button
    /// chosen, counted from 100 (2 is Cancel).
    /// </summary>
    public enum TaskSubDialogResult
    {
        eMSG_FIRST_AND_ONLY = 100,
        eMSG_SECOND,
        eMSG_THIRD,
        eMSG_FOURTH,
        eMSG_FIFTH,
        eMSG_SIXTH,
        eMSG_SEVENTH,
        eMSG_EIGTH,
        eMSG_NINETH,
        eMSG_TENTH,
    }

    public delegate void TInstallationChangeHandler();

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E6BED41C-F91F-43CB-98F8-6C47F95D1623")]
    public interface IDXPMelnotroPortal
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPRT_GlobalServiceUrl([MarshalAs(UnmanagedType.BStr)] string argServiceName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentVaultServiceUrl();
        [return: MarshalAs(UnmanagedType.I1)]
        bool LoggedIn();
        [return: MarshalAs(UnmanagedType.BStr)]
        string Password();
        [return: MarshalAs(UnmanagedType.BStr)]
        string PortalSessionHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string UserName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetServerAddress();
        // The signed-in operator: the global session handle, the operator's GUID and its contact record.
        [return: MarshalAs(UnmanagedType.BStr)]
        string SessionHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string OperatorGUID();
        Rt_PortalObjectsInterfaces.IPRT_Contact CurrentOperator();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5F03B68B-1451-4D3A-A149-1938C806F357")]
    public interface IDXPMessageItemDetails
    {
        RT_ClientServerInterface.IDXPMessageSubItem GetRootItem();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5515D7FB-80E6-4630-9F2F-14A5349FF46B")]
    public interface IDXPMessageSubItem
    {
        void AddSubItem([MarshalAs(UnmanagedType.BStr)] string argDescription, int argValue1, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argEmpty_);
        RT_ClientServerInterface.IDXPMessageSubItem GetItem(int argValue0);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("002E14CB-0F5A-4673-8BDC-B9BE78A7C458")]
    public interface IDXPMessagesManager
    {
        void AddMessage([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argMessage, [MarshalAs(UnmanagedType.BStr)] string argSource, [MarshalAs(UnmanagedType.BStr)] string argValue3, [MarshalAs(UnmanagedType.BStr)] string argValue4, [MarshalAs(UnmanagedType.BStr)] string argValue5, int argValue6, [MarshalAs(UnmanagedType.I1)] bool argValue7, [MarshalAs(UnmanagedType.BStr)] string argValue8, [MarshalAs(UnmanagedType.BStr)] string argValue9);
        void AddMessage2([MarshalAs(UnmanagedType.BStr)] string argIssueLevelOnError, [MarshalAs(UnmanagedType.BStr)] string argDescription, [MarshalAs(UnmanagedType.BStr)] string argSource, [MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.BStr)] string argValue4, [MarshalAs(UnmanagedType.BStr)] string argValue5, int argMessageClass, [MarshalAs(UnmanagedType.I1)] bool argValue7, [MarshalAs(UnmanagedType.BStr)] string argEmpty, [MarshalAs(UnmanagedType.BStr)] string argEmpty_, RT_ClientServerInterface.IDXPMessageItemDetails argDetails);
        void AddMessage3([MarshalAs(UnmanagedType.BStr)] string argMessage_Type, [MarshalAs(UnmanagedType.BStr)] string argText, [MarshalAs(UnmanagedType.BStr)] string argMessageSource, [MarshalAs(UnmanagedType.BStr)] string argMessage_DocumentName, [MarshalAs(UnmanagedType.BStr)] string argMessageCallbackProcess, [MarshalAs(UnmanagedType.BStr)] string argMessage_CallbackParameters, object argMessageType_BitmapIndex, [MarshalAs(UnmanagedType.I1)] bool argValue7);
        void BeginUpdate();
        void ClearMessages();
        void ClearMessagesOfClass([MarshalAs(UnmanagedType.BStr)] string argMessageClass);
        RT_ClientServerInterface.IDXPMessageItemDetails CreateMesssageItemDetails();
        void EndUpdate();
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDefaultPrimitivesOptionsPageParams : IOptionPageParams
    {
        void SetIsModified([MarshalAs(UnmanagedType.I1)] bool argIsModified);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("570D3183-874E-407F-8264-0E987F49D9D6")]
    public interface IDocumentPreviewManager
    {
        void SavePreview(RT_ClientServerInterface.IServerDocument2 argThis, [MarshalAs(UnmanagedType.I1)] bool argValue1);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMacroManager
    {
        void AddRecord([MarshalAs(UnmanagedType.BStr)] string argValue0, [MarshalAs(UnmanagedType.BStr)] string argKeyValue, [MarshalAs(UnmanagedType.BStr)] string argGraphicalObject);
        RT_ClientServerInterface.TMacroManagerState GetState();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DFA8D5E7-B405-4EF1-988C-D65C94D8E794")]
    public interface INavigationSystem
    {
        void ParseDestinationString([MarshalAs(UnmanagedType.BStr)] string argUrl, [MarshalAs(UnmanagedType.BStr)] ref string argEditorKind, [MarshalAs(UnmanagedType.BStr)] ref string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argDocumentPath);
    }

    /// <summary>The host's subscription and licence server.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CEDEE7F7-C76F-468F-82E6-0EEF5A3D94D7")]
    public interface ISecurityServerManager
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasActiveSubscription();
    }

    /// <summary>An installed plug-in: where it is and how its start went.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CE44E5EE-C225-46F2-A040-C1E5E977583A")]
    public interface IPluginsRegistryItem
    {
        TPluginsStatus GetStatus();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPath();
    }

    public enum TPluginsStatus
    {
        NOT_INITIALIZED,
        INITIALIZED_OK,
        INITIALIZATION_FAILED,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EE591CB7-B83E-4606-9FD0-AD65E977C055")]
    public interface IPluginsRegistry
    {
        object FindItemByHRID([MarshalAs(UnmanagedType.BStr)] string argValue0); // return type not evident from the callers
        int GetCount();
        RT_ClientServerInterface.IPluginsRegistryItem GetItem(int argI);
        void Lock();
        void Unlock();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B2E6F253-A514-44CB-8F13-BFE517660C63")]
    public interface IProcessLauncherInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        int GetKey();
        int GetKey2();
        rt_basic.TShiftState GetShift();
        rt_basic.TShiftState GetShift2();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShortcutText();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IResult
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("71D65662-2FB4-4287-96AC-B6A859ADFDE6")]
    public interface IServerWindowKind
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIconName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWindowKindDescription();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1DEBA58E-0DF5-4081-93E9-0C1732E7DFAE")]
    public interface ISupportService
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsService([MarshalAs(UnmanagedType.BStr)] string argServiceName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUIDialogManager
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool ConfirmNoYes([MarshalAs(UnmanagedType.BStr)] string argArgText, [MarshalAs(UnmanagedType.BStr)] string argArgCaption);
        RT_ClientServerInterface.TDialogResult ConfirmNoYesCancel([MarshalAs(UnmanagedType.BStr)] string argArgText, [MarshalAs(UnmanagedType.BStr)] string argLCaption);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ConfirmOKCancel([MarshalAs(UnmanagedType.BStr)] string argArgText, [MarshalAs(UnmanagedType.BStr)] string argLCaption);
        void ShowError([MarshalAs(UnmanagedType.BStr)] string argArgText, [MarshalAs(UnmanagedType.BStr)] string argLCaption);
        void ShowInfo([MarshalAs(UnmanagedType.BStr)] string argArgText, [MarshalAs(UnmanagedType.BStr)] string argLCaption);
        void ShowWarning([MarshalAs(UnmanagedType.BStr)] string argArgText, [MarshalAs(UnmanagedType.BStr)] string argCaption);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVCSNotification
    {
        IVCSStatusCode GetCode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileNames();

        /// <summary>What changed for the files a VCS notification lists.</summary>
        public enum IVCSStatusCode
        {
            VCSSTATUSFILE_FILEREVISIONIDCHANGED = 3,
            VCSSTATUSFILE_FILEREPOSITORYLOCATIONCHANGED = 5,
            VCSSTATUSFILE_FILEDELETED = 6,
            VCSSTATUSFILE_FILESTATUSCHANGED = 9,
        }
    }

    /// <summary>Codes of VCS notifications, as notification filters take them.</summary>
    public static class VCSNotification_Codes
    {
        public const int eVCSChangedFileStatus = (int)IVCSNotification.IVCSStatusCode.VCSSTATUSFILE_FILESTATUSCHANGED;
    }

    public enum TMacroManagerState
    {
        MRECORD_ON = 0,
        mmePlayingOrRecording = 1,
    }

    /// <summary>
    /// Creates the managed WebSocket clients the host uses for its server connections.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClientWebSocketFactory
    {
        RT_ClientServerInterface.IClientWebSocket GetNewClientWebSocketProvider(RT_ClientServerInterface.IClient argClient, [MarshalAs(UnmanagedType.BStr)] string arguri, [MarshalAs(UnmanagedType.BStr)] string argSessionID, [MarshalAs(UnmanagedType.BStr)] string argclientId, RT_ClientServerInterface.IClientWebSocketCallBackManager argcallBackManager);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClientWebSocket
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCanReceiveOrSend();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetFullDataProcess();
        void SetFullDataProcess([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetCallBackManager(RT_ClientServerInterface.IClientWebSocketCallBackManager argCallBackManager);
        void Start();
        void Close(int argCloseCode, [MarshalAs(UnmanagedType.BStr)] string argCloseReason);
        void Send([MarshalAs(UnmanagedType.BStr)] string argMessage);
    }

    /// <summary>
    /// The host's receiver of WebSocket events.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClientWebSocketCallBackManager
    {
        void HandleOnOpen();
        void HandleOnRead([MarshalAs(UnmanagedType.BStr)] string argMessage);
        void HandleOnClose(int argCode, [MarshalAs(UnmanagedType.BStr)] string argReason, [MarshalAs(UnmanagedType.I1)] bool argWasClean);
        void HandleOnTimeout();
    }

    /// <summary>
    /// A database library kept in an SVN repository (a workspace manager document).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2AC1B26E-4DCF-4966-834A-3D97FF9C5D25")]
    public interface IDXPSVNDatabaseLibDocument
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRepositoryURL();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLibrarySearchPath();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("158208C1-A9F9-4D1E-B676-56A36C33CDE7")]
    public interface IReadonlySupportDocument
    {
    }

    /// <summary>
    /// Records that a licensed feature was used.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFeatureChecker
    {
        void CheckFeature([MarshalAs(UnmanagedType.BStr)] string argFeatureName);
    }

    /// <summary>
    /// Document notification codes; the values are those of DXP.NotificationCode.DocumentNotificationCode.
    /// </summary>
    public enum TDocumentNotification
    {
        eDocumentNotificationModifiedChanged = 11,
    }

    /// <summary>
    /// Document notification codes by the names the layer stack manager uses; the values are those
    /// of DXP.NotificationCode.DocumentNotificationCode (showing a document uses the free code 5).
    /// </summary>
    public static class DocumentCh
    {
        public const int DOCUMENT_ACTIVATED = 3;
        public const int DOCUMENT_FILE_NAME = 4;
        public const int DOCUMENT_SHOW = 5;
        public const int DOCUMENT_DESTROYED = 19;
    }
}

namespace RT_ClientServerInterface
{
    /// <summary>The parameters an options page edits.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOptionPageParams
    {
    }

    /// <summary>What an options page can do with its parameters: apply, reset, save and load them.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOptionPageActions
    {
        bool GetIsModified();
        void SetIsModified([MarshalAs(UnmanagedType.I1)] bool isModified);
        void ResetToDefault();
        void Apply();
        void SetInitialState();
        void Save([MarshalAs(UnmanagedType.BStr)] string fileName);
        void Load([MarshalAs(UnmanagedType.BStr)] string fileName);
        IOptionPageParams GetOptionPageParams();
        IOptionsFormDataManager GetDataManager();
    }
}
