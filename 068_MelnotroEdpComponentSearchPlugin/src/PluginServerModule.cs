/*
 * Hosts the component search panel as a host-application server module and exposes COM-callable
 * methods for search dialogs and vault lookups. The constructor builds the view container,
 * services and panel, creates the server view, and captures the current thread's dispatcher. The
 * first ReceiveNotification call registers filtered handlers, and those handlers marshal panel
 * work onto that dispatcher. StartPanel runs once per connection cycle: either the
 * startup-complete notification or the panel's state turning true triggers it, and a server
 * disconnect clears the flag so it can run again. Commands read named values from the incoming
 * parameter text and append a '|' followed by their result values.
 */
namespace Melnotro.Edp.ComponentSearch.Plugin
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    using Melnotro.Edp.ComponentSearch.Interfaces;
    using Melnotro.Edp.ComponentSearch.Interfaces.CachingService;
    using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
    using Melnotro.Edp.ComponentSearch.Plugin.Utils;
    using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
    using Melnotro.Edp.ComponentSearch.View;
    using Melnotro.Edp.ComponentSearch.View.Utils.Analytics;
    using Melnotro.Edp.ComponentSearch.View.Views.Settings;
    using Melnotro.Edp.Search.Common.Interfaces;
    using Melnotro.Edp.Search.Common.Interfaces.PartRequest;
    using Melnotro.Edp.UI.Utils;
    using Melnotro.GenericComponents.Contracts;
    using Autofac;

    using DXP;

    using RT_ClientServerInterface;

    using RT_ComponentSearch;

    using RT_DragDrop;

    using VCS;

    using IServiceProvider=Melnotro.Edp.ComponentSearch.Interfaces.IServiceProvider;

    /// <summary>
    /// AutoDispatch exposes the class to COM clients through late-bound IDispatch only, with no
    /// generated dual interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    internal class PluginServerModule : ServerModule, IComponentSearch, IComponentSearchCache
    {
        /// <summary>
        /// Code the GUI manager sends with type "melnotro.dxp.guimanager" when a tree is refreshed;
        /// used as the filter in ReceiveNotification.
        /// </summary>
        private const int GuiManagerNotificationTreeRefreshed = 0;

        /// <summary>
        /// Passed to CreateServerView in the constructor as the view's name.
        /// </summary>
        public const string ViewName = "Melnotro.Edp.ComponentSearch.Plugin";
        /// <summary>
        /// Passed to each ComponentSearchPanelView as its panel name.
        /// </summary>
        private const string PanelName = "Components";

        /// <summary>
        /// Created in the constructor before the server view; every command, notification handler
        /// and most COM methods forward their work to it.
        /// </summary>
        private readonly PanelControl panel;
        /// <summary>
        /// Assigned only when the server view is created. The container is built the first time
        /// Value is read, which the constructor's cache cleanup does at once.
        /// </summary>
        private readonly Lazy<IContainer> cacheManagementContainer;

        /// <summary>
        /// Set by StartPanel and cleared by OnDxpServerDisconnected. It decides whether a panel
        /// state change runs a full start or only an unmanaged-library update, whether shutdown
        /// saves options, and whether a connect notification is ignored.
        /// </summary>
        private bool isStartupCompleted;
        /// <summary>
        /// Dispatcher of the thread that ran the constructor; notification handlers run panel work
        /// through it. It stays null if the server view could not be created.
        /// </summary>
        private System.Windows.Threading.Dispatcher dispatcher;

        /// <summary>
        /// Creates one vault caching client per lookup call in the vault query methods below.
        /// </summary>
        private IVaultCachingClientFactory cachingClientFactory;
        private ViewContainer viewContainer;
        /// <summary>
        /// Non-null once ReceiveNotification has registered its handlers, which makes every later
        /// call a no-op.
        /// </summary>
        private NotificationHandlers handlers;
        /// <summary>
        /// Set by CreateServerView. Handlers return early while it is null, and several also wait
        /// for PanelCreated.
        /// </summary>
        private ComponentSearchPanelView panelView;

        public PluginServerModule(IClient argClient, string argModuleName)
            : base(argModuleName)
        {
            // Logging and parameter utilities are initialised first, before any container or panel
            // code runs.
            UILoggerInitializer.Initialize();
            ParameterUtils.InitParameterUtils();

            viewContainer = new ViewContainer();
            // The caching factory comes from the same container the panel and options pages use.
            cachingClientFactory = viewContainer.ResolveParams<IVaultCachingClientFactory>();

            // Must follow creation of viewContainer, because the generic components service
            // resolves its cache from it.
            InitServices();

            // The loading timer starts before the panel is constructed, so panel construction is
            // included in the measurement.
            PanelStartupPerformanceTracker.TrackPanelLoadingStarted();
            panel = new PanelControl(viewContainer, DXP.Utils.IsUsingEditorLicense(this));

            // CreateServerView also stores the view in panelView and subscribes
            // PanelViewStateChanged.
            var view = (ComponentSearchPanelView)CreateServerView(ViewName);
            // The view is handed to the panel before the null check, so the panel receives null if
            // creation failed.
            panel.SetServerView(view);
            // With no view, the rest of setup is skipped: the dispatcher and cache container stay
            // unassigned.
            if (view == null)
            {
                return;
            }

            dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            AddServerView(view);
            // The view is registered both with this module and with the global client.
            DXP.GlobalVars.Client.AddServerView(view);

            cacheManagementContainer = new Lazy<IContainer>(BuildCacheManagementContainer);

            // Forces the lazy cache container to build now; any failure there is traced and
            // swallowed.
            DeleteComponentsPanelCacheIfNeeded();
        }

        /// <summary>
        /// Each lambda runs only when the host asks for the page, and it creates a new page over
        /// the shared viewContainer.
        /// </summary>
        protected override void RegisterOptionsPages()
        {
            RegisterOptionsPageCreator("ComponentTypesSettingsForm", () => new OptionsPage(new Settings.ComponentTypesSettingsForm(viewContainer)));
            RegisterOptionsPageCreator("ComponentSearch", () => new ComponentSearchOptionsPage(viewContainer));
        }

        /// <summary>
        /// Separate Autofac container holding only what cache clearing needs. DbCachingManager uses
        /// Autofac's default lifetime, giving a new instance per resolve. The vault file cache is a
        /// single instance. CacheClearer is resolved from these registrations.
        /// </summary>
        private static IContainer BuildCacheManagementContainer()
        {
            var cacheManagementBuilder = new ContainerBuilder();

            cacheManagementBuilder.RegisterType<ServerWrapper.CachingService.DbCachingManager>()
                .As<IDbCachingManager>();

            // The factory lambda runs on the first resolve. SingleInstance then shares that cache
            // object for the container's lifetime.
            cacheManagementBuilder
                .Register(_ => EDP.Utils.GetEDMS_VaultFileCache())
                .As<Rt_EDMS.IEDMS_VaultFileCache>()
                .SingleInstance();

            cacheManagementBuilder.RegisterType<CacheClearer>();

            return cacheManagementBuilder.Build();
        }

        private void InitServices()
        {
            // Sets process-wide entry points; both must be in place before the panel that follows
            // in the constructor is created.
            ServiceFactory.Init(new ServiceProvider());
            GenericComponentsServiceEntry.Init(new Generics.GenericComponentsService(viewContainer.Resolve<IGenericComponentsCache>()));
        }

        /// <summary>
        /// Each command is registered by name. Its handler gets the calling view and a
        /// StringBuilder that carries parameters in and results out.
        /// </summary>
        protected override void InitializeCommands()
        {
            var launcher = (CommandLauncher)CommandLauncher;

            launcher.RegisterCommand("SearchComponent", SearchInLibraries);
            launcher.RegisterCommand("ClearCache", ClearCache);
            launcher.RegisterCommand("ReplaceManagedComponent", ReplaceManagedComponent);
            launcher.RegisterCommand("ChangeComponentType", ChangeComponentType);
        }

        private void SearchInLibraries(IServerDocumentView argView, StringBuilder argParameters)
        {
            // The whole parameter text is used as the search input; nothing happens if panel is
            // null.
            panel?.Search(argParameters.ToString());
        }

        private void DeleteComponentsPanelCacheIfNeeded()
        {
            try
            {
                // The lifetime scope is disposed after the call, which releases anything resolved
                // inside it.
                using (var serviceScope = cacheManagementContainer.Value.BeginLifetimeScope())
                {
                    serviceScope.Resolve<CacheClearer>().DeletePersistentCacheIfNeeded();
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced, so a failed cleanup never stops module construction.
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Unlike the startup cleanup, exceptions here propagate to the command's caller.
        /// </summary>
        private void ClearCache(IServerDocumentView argView, StringBuilder argParameters)
        {
            using (var serviceScope = cacheManagementContainer.Value.BeginLifetimeScope())
            {
                serviceScope.Resolve<CacheClearer>()
                    .Run();
            }
        }

        /// <summary>
        /// Reads CurrentComponentTypeGUID and shows the type dialog. The reply always carries
        /// DialogResult and includes ResultComponentTypeGUID only when the dialog was confirmed.
        /// Example: if the user cancels, the reply holds just DialogResult set to "False".
        /// </summary>
        private void ChangeComponentType(IServerDocumentView argView, StringBuilder argParameters)
        {
            string commandData = argParameters.ToString();
            string currentComponentTypeGUID = string.Empty;
            string resultComponentTypeGUID = string.Empty;
            string result = string.Empty;
            bool dialogResult = false;

            
            // An absent parameter leaves currentComponentTypeGUID as the empty string.
            DXP.Utils.GetParamterValue(commandData, "CurrentComponentTypeGUID", ref currentComponentTypeGUID);
            if (ChangeComponentTypeDialog.ShowDialog(currentComponentTypeGUID, out resultComponentTypeGUID))
            {
                DXP.Utils.SetParamterValue(ref result, "ResultComponentTypeGUID", resultComponentTypeGUID);
                dialogResult = true;
            }
            DXP.Utils.SetParamterValue(ref result, "DialogResult", dialogResult.ToString());

            // The incoming parameters stay in the builder; the results follow a '|' separator.
            argParameters.Append("|");
            argParameters.Append(result);
        }

        /// <summary>
        /// Reads the source component's vault, item and revision GUIDs (each empty if absent) and
        /// shows the replace dialog. The reply always has DialogResult, and adds the three New*
        /// GUIDs only on success.
        /// </summary>
        private void ReplaceManagedComponent(IServerDocumentView argView, StringBuilder argParameters)
        {
            var parameterList = argParameters.ToString();
            var guidVault = string.Empty;
            var guidItem = string.Empty;
            var guidItemRevision = string.Empty;
            DXP.Utils.GetParamterValue(parameterList, "VaultGUID", ref guidVault);
            DXP.Utils.GetParamterValue(parameterList, "ItemGUID", ref guidItem);
            DXP.Utils.GetParamterValue(parameterList, "RevisionGUID", ref guidItemRevision);
            var identifier = new ManagedComponentIdentifier
            {
                VaultGUID = guidVault,
                ItemGUID = guidItem,
                RevisionGUID = guidItemRevision
            };

            // Uses this class's own COM-visible replace dialog method.
            var dialogResult = ShowManagedComponentReplaceDialog(identifier);

            var newParameterList = string.Empty;
            DXP.Utils.SetParamterValue(ref newParameterList, "DialogResult", dialogResult.IsSuccess.ToString());
            if (dialogResult.IsSuccess)
            {
                DXP.Utils.SetParamterValue(ref newParameterList, "NewVaultGUID", dialogResult.Component.VaultGUID);
                DXP.Utils.SetParamterValue(ref newParameterList, "NewItemGUID", dialogResult.Component.ItemGUID);
                DXP.Utils.SetParamterValue(ref newParameterList, "NewRevisionGUID", dialogResult.Component.RevisionGUID);
            }

            argParameters.Append("|");
            argParameters.Append(newParameterList);
        }

        /// <summary>
        /// The module creates no documents of its own, so every request yields null.
        /// </summary>
        protected override RT_ClientServerInterface.IServerDocument NewDocumentInstance(string kind, string fileName)
        {
            return null;
        }

        /// <summary>
        /// Each call creates a new view, overwrites panelView and subscribes to its state changes.
        /// </summary>
        public override IServerView CreateServerView(string argName)
        {
            panelView = new ComponentSearchPanelView(panel, argName, PanelName);
            panelView.PanelStateChanged += PanelViewStateChanged;

            return panelView;
        }

        /// <summary>
        /// Acts only when the new state is true. Before startup it runs StartPanel; after startup
        /// it only refreshes unmanaged libraries. Dispatcher.Invoke is synchronous and runs at the
        /// highest (Send) priority.
        /// </summary>
        private void PanelViewStateChanged(object sender, PanelStateEventArgs e)
        {
            if (!e.State)
            {
                return;
            }

            if (isStartupCompleted)
            {
                dispatcher.Invoke(() =>
                                  {
                        panel.UpdateUnmanagedLibraries();
                    }, System.Windows.Threading.DispatcherPriority.Send);
            }
            else
            {
                dispatcher.Invoke(StartPanel, System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Only the first call does work. It disables this module's server notification handler
        /// with the global client, then registers filtered handlers keyed on notification interface
        /// and code; handlers being non-null makes later calls return at once.
        /// </summary>
        public override void ReceiveNotification(INotification argNotification)
        {
            if (handlers != null)
            {
                return;
            }

            DXP.GlobalVars.Client.DisableServerNotificationHandler(this);
            handlers = new NotificationHandlers(this);
            // Clears any existing registrations before adding the full set.
            handlers.UnregisterHandlers();

            // Several codes share one method (DocumentNotification, EdmNotification,
            // SystemNotification), and that method switches on the code again.
            handlers.RegisterHandler(new FilteredNotificationHandler<IViewNotification>(ApplicationShutdownStartedNotification)
                .WithCode((int)ApplicationNotification.ApplicationShutdownStarted));
            handlers.RegisterHandler(new FilteredNotificationHandler<IViewNotification>(ApplicationStartupCompleteNotification)
                .WithCode((int)ApplicationNotification.ApplicationStartupComplete));
            // This filter matches on both the type string and the code.
            handlers.RegisterHandler(new FilteredNotificationHandler<ITypedNotification>(GuiManagerNotification)
                .WithType("melnotro.dxp.guimanager")
                .WithCode(GuiManagerNotificationTreeRefreshed));
            handlers.RegisterHandler(new FilteredNotificationHandler<IDocumentNotification>(DocumentNotification)
                .WithCode((int)DocumentNotificationCode.DocumentSaved));
            handlers.RegisterHandler(new FilteredNotificationHandler<IDocumentNotification>(DocumentNotification)
                .WithCode((int)DocumentNotificationCode.DocumentClosing));
            handlers.RegisterHandler(new FilteredNotificationHandler<IDocumentNotification>(DocumentNotification)
                .WithCode((int)DocumentNotificationCode.DocumentActivating));
            handlers.RegisterHandler(new FilteredNotificationHandler<IDocumentNotification>(DocumentNotification)
                .WithCode((int)DocumentNotificationCode.DocumentProjectActivating));
            handlers.RegisterHandler(new FilteredNotificationHandler<IDocumentNotification>(DocumentNotification)
                .WithCode((int)DocumentNotificationCode.DocumentReleased));
            handlers.RegisterHandler(new FilteredNotificationHandler<IEDM_Notification>(EdmNotification)
                .WithCode((int)EDM_Notification.ContentWasChanged));
            handlers.RegisterHandler(new FilteredNotificationHandler<IEDM_Notification>(EdmNotification)
                .WithCode((int)EDM_Notification.ServerFolderUpdated));
            // Item deletions go to a separate method that neither checks panelView nor uses the
            // dispatcher.
            handlers.RegisterHandler(new FilteredNotificationHandler<IEDM_Notification>(EdmNotificationItemDeleted)
                .WithCode((int)EDM_Notification.DItemDeleted));
            handlers.RegisterHandler(new FilteredNotificationHandler<ISystemNotification>(SystemNotification)
                .WithCode((int)System_Notification.GenerateUnmanagedLibrariesList));
            handlers.RegisterHandler(new FilteredNotificationHandler<ISystemNotification>(SystemNotification)
                .WithCode((int)System_Notification.ActiveAUD_ConfigurationChanged));
            handlers.RegisterHandler(new FilteredNotificationHandler<ISystemNotification>(SystemNotification)
                .WithCode((int)System_Notification.DXPServerConnected));
            handlers.RegisterHandler(new FilteredNotificationHandler<ISystemNotification>(SystemNotification)
                .WithCode((int)System_Notification.DXPServerDisconnected));
            handlers.RegisterHandler(new FilteredNotificationHandler<ISystemNotification>(SystemNotification)
                .WithCode((int)System_Notification.SharedLayerParametersListChanged));
            handlers.RegisterHandler(new FilteredNotificationHandler<ISystemNotification>(SystemNotification)
                .WithCode((int)System_Notification.KnownServersChanged));
            handlers.RegisterHandler(new FilteredNotificationHandler<IDragDropNotification>(DragDropNotification)
                .WithCode((int)DragDropNotificationCode.PlaceActiveDragDropObject));
            handlers.RegisterHandler(new FilteredNotificationHandler<IVCSNotification>(VCSNotification)
                .WithCode((int)VCSNotificationCode.AllViewsModifiedNotification));
        }

        /// <summary>
        /// Saves options and unloads content only for a panel that was actually started.
        /// </summary>
        private void ApplicationShutdownStartedNotification(IViewNotification argNotification)
        {
            if (panelView == null)
            {
                return;
            }

            if (isStartupCompleted)
            {
                dispatcher.Invoke(OnApplicationShutdownStarted, System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// Starts the panel only when it is already created. Otherwise the start waits for
        /// PanelViewStateChanged.
        /// </summary>
        private void ApplicationStartupCompleteNotification(IViewNotification argNotification)
        {
            if (panelView == null || !panelView.PanelCreated)
            {
                return;
            }

            dispatcher.Invoke(StartPanel, System.Windows.Threading.DispatcherPriority.Send);
        }

        /// <summary>
        /// Reloads part request commands only when the GUI manager data contains the
        /// component-search part request tree name. If GetData returns null, the ?. yields a null
        /// int, and null &gt;= 0 is false, so nothing happens.
        /// </summary>
        private void GuiManagerNotification(ITypedNotification guiNotification)
        {
            if (panelView == null)
            {
                return;
            }

            var data = guiNotification.GetNotificationData();
            if (data is IGUIManagerNotification managerNotification
                && managerNotification.GetData()
                        ?.IndexOf(Search.Common.Interfaces.PartRequest.Consts.PartRequestWorkflowRcsTreeName(Search.Common.Interfaces.Dto.Filters.PartRequestMode.ComponentSearch)) >= 0)
            {
                dispatcher.Invoke(
                    () =>
                    {
                        panel?.ViewModel?.ReloadPartRequestCommands();
                    },
                    System.Windows.Threading.DispatcherPriority.Send);
            }
        }

        /// <summary>
        /// DocumentSaved and DocumentReleased return null for documents that need no refresh. The
        /// actions they return only queue work with BeginInvoke, so the synchronous Invoke returns
        /// quickly.
        /// </summary>
        private void DocumentNotification(IDocumentNotification documentNotification)
        {
            if (panelView == null)
            {
                return;
            }

            switch (documentNotification.GetCode())
            {
                case (int)DocumentNotificationCode.DocumentActivating:
                case (int)DocumentNotificationCode.DocumentClosing:
                    dispatcher.Invoke(DocumentActivatingOrClosed, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)DocumentNotificationCode.DocumentSaved:
                    // The file name is null when the notification carries no server document, and
                    // DocumentSaved then returns null.
                    var savedAction = DocumentSaved(documentNotification.GetServerDocument()?.GetFileName());
                    if (savedAction != null)
                    {
                        dispatcher.Invoke(savedAction, System.Windows.Threading.DispatcherPriority.Send);
                    }
                    break;

                case (int)DocumentNotificationCode.DocumentProjectActivating:
                    dispatcher.Invoke(DocumentProjectActivating, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)DocumentNotificationCode.DocumentReleased:
                    var releasedAction = DocumentReleased(documentNotification.GetServerDocument()?.GetKind());
                    if (releasedAction != null)
                    {
                        dispatcher.Invoke(releasedAction, System.Windows.Threading.DispatcherPriority.Send);
                    }
                    break;
            }
        }

        /// <summary>
        /// Ignored until the panel has been created.
        /// </summary>
        private void EdmNotification(IEDM_Notification edmNotification)
        {
            if (panelView == null || !panelView.PanelCreated)
            {
                return;
            }

            switch (edmNotification.GetCode())
            {
                case (int)EDM_Notification.ContentWasChanged:
                    dispatcher.Invoke(panel.RefreshContent, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)EDM_Notification.ServerFolderUpdated:
                    // The folder GUID is read on the notifying thread before the work is
                    // marshalled.
                    var folderGuid = edmNotification.GetDItemGUID();
                    dispatcher.Invoke(() => panel.OnServerFolderUpdated(folderGuid), System.Windows.Threading.DispatcherPriority.Send);
                    break;
            }
        }
        /// <summary>
        /// Runs on the notifying thread and does nothing while the panel or its view model is null.
        /// </summary>
        private void EdmNotificationItemDeleted(IEDM_Notification notification)
        {
            panel?.ViewModel?.ProcessEdmNotification(notification);
        }

        /// <summary>
        /// Requires only panelView and not PanelCreated. Configuration and shared-parameter changes
        /// refresh content; connection events run the connect and disconnect handlers.
        /// </summary>
        private void SystemNotification(ISystemNotification systemNotification)
        {
            if (panelView == null)
            {
                return;
            }

            switch (systemNotification.GetCode())
            {
                case (int)System_Notification.GenerateUnmanagedLibrariesList:
                    dispatcher.Invoke(panel.UpdateUnmanagedLibraries, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)System_Notification.ActiveAUD_ConfigurationChanged:
                    dispatcher.Invoke(panel.RefreshContent, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)System_Notification.DXPServerConnected:
                    dispatcher.Invoke(OnDxpServerConnected, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)System_Notification.DXPServerDisconnected:
                    dispatcher.Invoke(OnDxpServerDisconnected, System.Windows.Threading.DispatcherPriority.Send);
                    break;

                case (int)System_Notification.SharedLayerParametersListChanged:
                    dispatcher.Invoke(panel.RefreshContent, System.Windows.Threading.DispatcherPriority.Send);
                    break;
                case (int)System_Notification.KnownServersChanged:
                    dispatcher.Invoke(OnKnownServersChanged, System.Windows.Threading.DispatcherPriority.Send);
                    break;
            }
        }

        /// <summary>
        /// Ignored until the panel is created. The drag object is read inside the marshalled
        /// delegate.
        /// </summary>
        private void DragDropNotification(IDragDropNotification dragDropNotification)
        {
            if (panelView == null || !panelView.PanelCreated)
            {
                return;
            }

            dispatcher.Invoke(() => OnDragDropNotification(dragDropNotification.GetDragDropObject()), System.Windows.Threading.DispatcherPriority.Send);
        }

        /// <summary>
        /// Ignored until the panel is created; the file names are passed to OnVCSNotification on
        /// the dispatcher.
        /// </summary>
        private void VCSNotification(IVCSNotification vcsNotification)
        {
            if (panelView == null || !panelView.PanelCreated)
            {
                return;
            }

            dispatcher.Invoke(() => OnVCSNotification(vcsNotification.GetFileNames()), System.Windows.Threading.DispatcherPriority.Send);
        }

        /// <summary>
        /// Runs for both activation and closing, so the library list and document-type state follow
        /// the active document.
        /// </summary>
        private void DocumentActivatingOrClosed()
        {
            panel.UpdateUnmanagedLibraries();
            panel.ActiveDocumentTypeChanged();
        }

        /// <summary>
        /// Only documents of kind "CmpLib" (case-insensitive) trigger a refresh. A null kind makes
        /// string.Equals false, so the method returns null. The refresh is queued with BeginInvoke
        /// rather than run inline.
        /// </summary>
        private Action DocumentReleased(string docKind)
        {
            if (!string.Equals(docKind, "CmpLib", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            return () => dispatcher.BeginInvoke((Action) panel.RefreshContent);
        }

        private void DocumentProjectActivating()
        {
            panel.UpdateUnmanagedLibraries();
        }

        /// <summary>
        /// Returns null for a null or empty path. Otherwise it queues an async delegate, so the
        /// notification doesn't wait for the local library refresh to finish.
        /// </summary>
        private Action DocumentSaved(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            return () => dispatcher.BeginInvoke(new Action(async () => await panel.RefreshLocalLibraryContent(filePath)));
        }

        private void OnApplicationShutdownStarted()
        {
            // Options are saved before content is unloaded.
            panel.SaveOptions();
            panel.UnloadContent();
        }

        /// <summary>
        /// Continues only for library components whose FileBasedSearch parameter equals "true" (any
        /// case) and that have a LibraryGuid. Example: FileBasedSearch "TRUE" with a LibraryGuid
        /// places that GUID. A missing FileBasedSearch gives a null value, which fails the
        /// comparison and returns.
        /// </summary>
        private void OnDragDropNotification(IDragDropObject dragDropObject)
        {
            var placingObject = dragDropObject as IDragDropLibraryComponent;
            if (placingObject == null)
            {
                return;
            }

            var parameters = new ParameterList(placingObject.GetSymbolParametersSafe());
            var fileBasedParam = parameters.FindParameter("FileBasedSearch");
            var libraryGuidParam = parameters.FindParameter("LibraryGuid");
            if (!string.Equals(fileBasedParam?.Value, "true", StringComparison.OrdinalIgnoreCase) ||
                libraryGuidParam == null)
            {
                return;
            }

            var placeBehavior = viewContainer.Resolve<IPlaceBehavior<LocalLibraryPlacementInfo>>();
            placeBehavior.PlaceComponent(libraryGuidParam.Value);
        }

        /// <summary>
        /// Refreshes all content when the changed-file text contains the SVN DbLib working folder
        /// as a case-insensitive substring. It returns early on empty names, no VCS manager, or no
        /// working folder.
        /// </summary>
        private void OnVCSNotification(string fileNames)
        {
            if (string.IsNullOrEmpty(fileNames))
            {
                return;
            }

            var vcsManager = VCS.GlobalVars.VcsManager;
            if (vcsManager == null)
            {
                return;
            }

            var rawWorkingFolder = vcsManager.GetState_SVNDbLibRepositoryWorkingFolder();
            if (string.IsNullOrEmpty(rawWorkingFolder))
            {
                return;
            }

            // GetFullPath resolves a relative folder against the current directory, so the
            // comparison uses an absolute path.
            var vcsWorkingFolder = Path.GetFullPath(rawWorkingFolder);
            if (fileNames.IndexOf(vcsWorkingFolder, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                dispatcher.BeginInvoke(new Action(async () => await panel.RefreshAllContent()));
            }
        }

        /// <summary>
        /// Skipped only when the panel is already started and online; ViewModel is read only after
        /// isStartupCompleted is true. Otherwise it refreshes the connection and libraries,
        /// preloads categories and updates aspects.
        /// </summary>
        private void OnDxpServerConnected()
        {
            if (isStartupCompleted && panel.ViewModel.IsOnline)
            {
                return;
            }

            panel.UpdateServerConnection();
            panel.UpdateLibraries(true);
            panel.StartPreloadCategories();
            panel.UpdateAspectsAvailability();
        }

        private void OnDxpServerDisconnected()
        {
            // Clearing the flag lets the next panel state change or startup notification run
            // StartPanel again, and stops OnDxpServerConnected from returning early.
            isStartupCompleted = false;
            panel.UpdateServerConnection();
            panel.UpdateLibraries(false);
            panel.UpdateAspectsAvailability();
        }

        /// <summary>
        /// Refreshes connection and libraries but, unlike the connect path, does not preload
        /// categories or update aspects.
        /// </summary>
        private void OnKnownServersChanged()
        {
            panel.UpdateServerConnection();
            panel.UpdateLibraries(true);
        }

        private void StartPanel()
        {
            if (isStartupCompleted)
            {
                return;
            }
            // The flag is set before Initialize, so a start request that arrives during
            // initialisation returns immediately.
            isStartupCompleted = true;

            panel.Initialize();
            panel.LoadOptions();
        }

        /// <summary>
        /// This method and the dialog methods that follow delegate straight to
        /// ComponentSearchDialogHelper.
        /// </summary>
        public ManagedComponentSearchDialogResult ShowManagedComponentSearchDialog()
        {
            return ComponentSearchDialogHelper.Show();
        }

        public ManagedComponentSearchDialogResult ShowManagedComponentReplaceDialog(ManagedComponentIdentifier component)
        {
            return ComponentSearchDialogHelper.Replace(component);
        }

        public ComponentSearchDialogResult ShowLibraryComponentReplaceDialog(LibraryComponentIdentifier component)
        {
            return ComponentSearchDialogHelper.Replace(component);
        }

        public bool TrySelectModel(string argModelType, out ModelIdentifier argDestComponent)
        {
            return ComponentSearchDialogHelper.TrySelectModel(argModelType, out argDestComponent);
        }

        public bool TrySelectSimModel(string argDefaultLibraryName, bool argUseGenericModelsLibrary, out TModelInfo argDestModel)
        {
            return ComponentSearchDialogHelper.TrySelectSimModel(argDefaultLibraryName, argUseGenericModelsLibrary, out argDestModel);
        }

        public bool TrySelectComponentToReplace(ManagedComponentIdentifier argSourceComponent, out TComponentSearchResult argDestComponent)
        {
            return ComponentSearchDialogHelper.TryReplace(argSourceComponent, out argDestComponent);
        }

        public bool TrySelectLibraryComponentToReplace(LibraryComponentIdentifier argSourceComponent, out TComponentSearchResult argDestComponent)
        {
            return ComponentSearchDialogHelper.TryReplace(argSourceComponent, out argDestComponent);
        }

        /// <summary>
        /// The string is returned as a BSTR. It is null when the panel, view model or current
        /// category context is null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetActiveCategoryGUID()
        {
            return panel?.ViewModel?.CurrentCategoryContext?.CategoryViewModel.Guid;
        }

        public void RefreshAll()
        {
            // The returned task is not awaited, so RefreshAll returns before the refresh
            // completes.
            panel?.RefreshAllContent();
        }

        public ManagedComponentSearchDialogResult ShowGenericComponentReplaceDialog(TGenericComponentSearchInfo searchInfo)
        {
            return ComponentSearchDialogHelper.ReplaceGenericComponent(searchInfo);
        }

        public bool TrySelectGenericComponentToReplace(TGenericComponentSearchInfo argSearchInfo, out TComponentSearchResult argDestComponent)
        {
            return ComponentSearchDialogHelper.TryReplace(argSearchInfo, out argDestComponent);
        }

        /// <summary>
        /// Returns false when no client can be created for the vault GUID or when the server name
        /// is empty. Each call creates a client and disposes it afterwards.
        /// </summary>
        public bool GetVaultInfo(string argVaultGUID, out string argVaultHRID)
        {
            if (!cachingClientFactory.Create(argVaultGUID, out var client))
            {
                argVaultHRID = null;
                return false;
            }

            using (client)
            {
                argVaultHRID = client.GetServerName();
                return !string.IsNullOrEmpty(argVaultHRID);
            }
        }

        /// <summary>
        /// Returns null when no client can be created for the vault; otherwise the client is
        /// disposed after the single lookup.
        /// </summary>
        public Rt_EDMS.IULB_ItemRevision GetItemRevision(string argVaultGUID, string argItemRevisionGUID)
        {
            if (!cachingClientFactory.Create(argVaultGUID, out var client))
            {
                return null;
            }
            using (client)
            {
                return client.GetItemRevisionUlb(argItemRevisionGUID);
            }
        }

        public RT_CommonInterfaces.IInterfaces GetItemRevisionLinkList(string argVaultGUID, string argParentItemRevisionGUID)
        {
            if (!cachingClientFactory.Create(argVaultGUID, out var client))
            {
                return null;
            }

            using (client)
            {
                // The links are copied into a new ADInterfaces in enumeration order before the
                // client is disposed.
                var rawList = client.GetItemRevisionLinksUlb(argParentItemRevisionGUID);
                var adList = new ADInterfaces();
                foreach (var element in rawList)
                {
                    adList.Add(element);
                }

                return adList;
            }
        }

        public Rt_EDMS.IULB_Folder GetConfigureVisibilityParametersFolder(string argVaultGUID, string argFolderGUID)
        {
            if (!cachingClientFactory.Create(argVaultGUID, out var client))
            {
                return null;
            }

            using (client)
            {
                return client.GetFolderUlb(argFolderGUID);
            }
        }

        public Rt_EDMS.IULB_LifeCycleState GetLifeCycleState(string argVaultGUID, string argLifeCycleStateGUID)
        {
            if (!cachingClientFactory.Create(argVaultGUID, out var client))
            {
                return null;
            }
            
            using (client)
            {
                return client.GetLifeCycleStateUlb(argLifeCycleStateGUID);
            }
        }
        
        /// <summary>
        /// Both GUIDs arrive as BSTRs. The result is null when no client can be created.
        /// </summary>
        public string GetRevisionFolderPath([In, MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)] string argItemRevisionGUID)
        {
            if (!cachingClientFactory.Create(argVaultGUID, out var client))
            {
                return null;
            }
            
            using (client)
            {
                return client.GetRevisionFolderPath(argItemRevisionGUID);
            }
        }
    }
}
