/*
 * Hosts multi-board assembly documents inside the DXP client. The constructor registers the tree
 * panel factory and builds a MEF composition service from four assemblies beside this one. It then
 * sets the global general and view configurations to defaults before reading stored options from
 * MBA.Ini over them. NewDocumentInstance records each document in _viewInstances and broadcasts a
 * created notification, which ReceiveNotification answers by attaching one view per cached panel;
 * on closing it stops the viewer, drops the entry and releases the panel views. Options pages bind
 * WPF view models to the same global configuration objects, and ExportToIni writes those back on
 * flush and on shutdown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using Melnotro.Designer.MultiBoardAssembly.Server.Implementation.UI;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using CSharpPlugin.Panels;
using DXP;
using EDP;
using RT_ClientServerInterface;
using RT_MBA;
using RT_MBA.GeneralConfiguration;
using RT_MBA.ViewConfiguration;
using RT_MBA.DataModel;

namespace CSharpPlugin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PluginServerModule : ServerModule, IMBA_ServerModule
    {
        #region Fields
        
        private const string ShutdownNotificationType = "melnotro.dxp.shutdown";
        private const string SystemNotificationType = "melnotro.dxp.system";
        private const string DocumentNotificationType = "melnotro.dxp.document";
        private const int SystemSettingsChangedCode = 101;
        private const int DocumentDestroyingCode = 2;
        private const int DocumentZoomRedrawCode = 3;
        private const int DocumentClosingCode = 19;
        private const int DocumentCreatedCode = 36;
        
        /// <summary>
        /// Registry of open assembly documents, keyed by server document. Document notifications,
        /// panel creation and the lookup methods all read it.
        /// </summary>
        private Dictionary<IServerDocument, DocumentViewInstance> _viewInstances = new Dictionary<IServerDocument, DocumentViewInstance>();
        private ADCommandsHelper _adcommandsHelper;
        private readonly Utils.PreferencesService _preferencesService = new Utils.PreferencesService();
        /// <summary>
        /// Panel caches keyed by panel id. Each cache contributes one view per document when
        /// AddViewToServerDocument runs.
        /// </summary>
        private Dictionary<String, CSharpPlugin.Panels.DocumentViewPanelCache> _panelsCache = new Dictionary<String, CSharpPlugin.Panels.DocumentViewPanelCache>();
        
        #endregion
        #region Constructor
        public PluginServerModule(IClient argClient, String argModuleName) : base(argModuleName)
        {
	        // ViewInstances is the same dictionary object, so callers see every later add and
	        // remove.
	        ViewInstances = _viewInstances;
	        PreferencesService = _preferencesService;
	        
			RegisterViewPanel(MultiBoardAssemblyPanelView.TreePanelId, "Multiboard Assembly");
			
			// The composition service has to exist before SatisfyImportsOnce runs and before any
			// options page is built, because both options view models are composed through it.
			ComponentCompositionService = Compose();
			ComponentCompositionService.SatisfyImportsOnce(this);
			
			// Defaults are applied first, so stored options are read onto fully initialized
			// configurations.
			GlobalGeneralConfig = new GeneralConfiguration(null);
			((IMBA_GeneralConfiguration)GlobalGeneralConfig).ResetToDefaults();
			GlobalViewConfig = new ViewConfiguration(null);
			((IMBA_ViewConfiguration)GlobalViewConfig).ResetToDefaults();
			
			ImportFromIni();
			
			_preferencesService.UpdateMouseWheelModifiers();
        }
        
        #endregion
        #region Options and Preferences
        
        private void ImportFromIni()
        {
            // Options are read from MBA.Ini in the client's application data folder, under the
            // "MultiBoardAssembly" section.
            IClientAPI_Interface api = DXP.GlobalVars.Client.GetClientAPI();
            
			String path = Path.Combine(api.SpecialFolder_MelnotroApplicationData(), "MBA.Ini");
			
			IOptionsReader reader = api.GetOptionsManager().GetOptionsReader("MultiBoardAssembly", path);
			
			this.GlobalGeneralConfig.ReadOptions(reader);
			this.GlobalViewConfig.ReadOptions(reader);
		}

		private void ExportToIni()
		{
			IClientAPI_Interface api = DXP.GlobalVars.Client.GetClientAPI();
			IOptionsWriter writer = api.GetOptionsManager().GetOptionsWriter("MultiBoardAssembly");

			this.GlobalGeneralConfig.WriteOptions(writer);
			this.GlobalViewConfig.WriteOptions(writer);
		}
        
        /// <summary>
        /// The base flush runs first, then this module's global configurations are written through
        /// the options writer.
        /// </summary>
        public override void FlushOptions()
        {
            base.FlushOptions();

			ExportToIni();
        }
		
		public override void ReloadOptions()
		{
			base.ReloadOptions();

			ImportFromIni();
		}
		
		/// <summary>
		/// The view model wraps the global general configuration in a repository and gets its
		/// imports from the composition service. Reload pulls the current values before the control
		/// is bound to it.
		/// </summary>
		private UserControl GetGeneralOptionsPage(IMBA_ServerModule serverModule)
		{
			IMBA_GeneralConfiguration generalConfiguratinon = serverModule.GetState_GlobalGeneralConfiguration();

			var viewModel = new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.GlobalGeneralConfigurationViewModel
				("General",
				new MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration.MultiboardAssemblyGeneralConfigRepository(generalConfiguratinon));
			ComponentCompositionService.SatisfyImportsOnce(viewModel);
			viewModel.Reload();
			
			return new MultiBoardAssembly.DocumentPanel.Views.MultiboardAssemblyConfiguration.SystemPreferencesViewConfiguration { DataContext = viewModel };
		}
		
		/// <summary>
		/// The control goes into a MultiboardAssemblyOptionsForm, which is handed to the host as an
		/// OptionsPage. The view-configuration page below follows the same steps.
		/// </summary>
		private IOptionsPage CreateGeneralOptionsPage()
        {
			var optionsForm = new MultiboardAssemblyOptionsForm();
			var userControl = GetGeneralOptionsPage(this);
			optionsForm.SetView(userControl);
			
			return new OptionsPage(optionsForm);
        }
		
		private UserControl GetViewConfigurationOptionsPage(IMBA_ServerModule serverModule)
		{
			IMBA_ViewConfiguration viewConfigration = serverModule.GetState_GlobalViewConfiguration();

			var viewModel = new MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration.GlobalConfigurationViewModel
				("View Configuration",
				new MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration.MultiboardAssemblyDocumentRepository(viewConfigration));
			ComponentCompositionService.SatisfyImportsOnce(viewModel);
			viewModel.Reload();
			
			return new MultiBoardAssembly.DocumentPanel.Views.MultiboardAssemblyConfiguration.SystemPreferencesViewConfiguration { DataContext = viewModel };
		}
		
		private IOptionsPage CreateViewConfigurationOptionsPage()
        {
			var optionsForm = new MultiboardAssemblyOptionsForm();
			var userControl = GetViewConfigurationOptionsPage(this);
			optionsForm.SetView(userControl);
			
			return new OptionsPage(optionsForm);
        }

        #endregion
        #region UI Management
        
        private void RegisterViewPanel(string panelId, string title)
        {
            // The factory captures panelId and title and runs once per document. Registering the
            // same id again replaces the earlier cache.
            var panelCache = new DocumentViewPanelCache(panelId, document => CreateViewPanel(panelId, title, document));
            _panelsCache[panelId] = panelCache;
        }

        private IServerView CreateViewPanel(string panelId, string title, IServerDocument document)
        {
            var panelForm = new MultiBoardAssemblyPanelForm();
            panelForm.Text = title;

            var panel = new DocumentPanel.DocumentTreeViewPanel();
            // The Dictionary indexer throws KeyNotFoundException if NewDocumentInstance never
            // added the document, so a view can only be built for a registered document.
            panel.DataContext = _viewInstances[document].TreeViewPanelDataContext;
            panelForm.SetView(panel);

            Panels.DocumentTreeViewPanel.IconsCache.Init(panel);
            
            return new MultiBoardAssemblyPanelView(panelForm, panelId, document);
        }
		
		private void ViewReleaseDocumentReference(IServerDocument doc)
		{
		    // Each panel cache is asked to drop the view it holds for doc. This runs when a
		    // document is destroyed or closed.
		    foreach (var viewCreator in _panelsCache)
		    {
			    viewCreator.Value.ReleaseView(doc);
			}
		}
		
        #endregion
        #region Virtual Methods Overrides
        
        public IComponentCompositionService ComponentCompositionService { get; private set; }

        private IComponentCompositionService Compose()
        {
            AggregateCatalog catalog = new AggregateCatalog();
            
            // The catalogs are limited to four named assemblies in this assembly's own directory;
            // DirectoryCatalog takes the file name as a search pattern.
            var currentDir = Path.GetDirectoryName(GetType().Assembly.Location);
            catalog.Catalogs.Add(new DirectoryCatalog(currentDir, "Melnotro.OptionsPages.Service.dll"));
            catalog.Catalogs.Add(new DirectoryCatalog(currentDir, "MultiBoardAssembly.dll"));
            catalog.Catalogs.Add(new DirectoryCatalog(currentDir, "MultiBoardAssembly.DocumentPanel.dll"));
            catalog.Catalogs.Add(new DirectoryCatalog(currentDir, "MultiBoardAssembly.Contracts.dll"));
            
            // The second argument makes the container thread-safe. The container is then exported
            // as itself, under ExportProvider and CompositionContainer, so parts can import it.
            CompositionContainer myCC = new CompositionContainer(catalog, true);
            AttributedModelServices.ComposeExportedValue<ExportProvider>(myCC, myCC);
            AttributedModelServices.ComposeExportedValue<CompositionContainer>(myCC, myCC);
            // ComposeCustomParts runs on the exported service before the service is returned for
            // use.
            myCC.GetExportedValue<IComponentCompositionService>().ComposeCustomParts();
            return myCC.GetExportedValue<IComponentCompositionService>();        
        }

        protected override void RegisterOptionsPages()
        {
            // Pages are built lazily: each lambda creates a fresh form, view model and control
            // when the host asks for the page.
            RegisterOptionsPageCreator("General", () => CreateGeneralOptionsPage());
            RegisterOptionsPageCreator("ViewConfiguration", () => CreateViewConfigurationOptionsPage());
        }
        
        protected override IServerDocument NewDocumentInstance(string kind, string fileName)
        {
			var instance = new DocumentViewInstance(this, kind, fileName);
			// Dictionary.Add throws ArgumentException if the document is already registered. The
			// entry must exist before the broadcast, because the created-code branch of
			// ReceiveNotification skips documents it cannot find in _viewInstances.
			_viewInstances.Add(instance.Document, instance);
			
			DXP.GlobalVars.Client.BroadcastNotification(new DocumentNotification(DocumentCreatedCode, instance.Document, null));
			return instance.Document;
        }

		public override void DestroyDocument(IServerDocument argDocument)
		{
			base.DestroyDocument(argDocument);

			// Adapter caches are cleared only when the destroyed document is a Document; other
			// IServerDocument types get just the base handling.
			if (argDocument is Document doc)
				SDK.SdkHelper.ClearAdaptersForDocument(doc);
		}

		public override void ApplicationIdle()
		{
			base.ApplicationIdle();
			// Idle time is used to trim the SDK adapter caches when the helper judges it needed.
			SDK.SdkHelper.CleanupAdapterCachesIfNeed();
		}

		public GeneralConfiguration GlobalGeneralConfig { get; private set; }
		
		public ViewConfiguration GlobalViewConfig { get; private set; }
		
		public Dictionary<IServerDocument, DocumentViewInstance> ViewInstances { get; }
		
		public Utils.PreferencesService PreferencesService { get; }
		
		public bool IsMbaDocument(IServerDocument document)
		{
			// Exact, case-sensitive match on the document kind string.
			return document.GetKind() == "MultiBoardAssembly";
		}
		
		private void AddViewToServerDocument(IServerDocument doc)
		{
		    foreach (var dictionary in _panelsCache)
		    {
				var panelView = dictionary.Value.GetView(doc);
				// The as cast passes null to AddView when a cached view is not an
				// IServerDocumentView.
				doc.AddView(panelView as IServerDocumentView);
			}
		}
		public override void ReceiveNotification(INotification argNotification)
		{
			ITypedNotification typednotification = argNotification as ITypedNotification;

			var notificationType = typednotification.GetNotificationType();
            var notificationCode = typednotification.GetNotificationCode();
			// Notification types not listed fall through the switch and are ignored.
			switch (notificationType)
			{
				case ShutdownNotificationType:
					//Performing client exit cleanup
					ExportToIni();				
					break;
				case SystemNotificationType:
				    if (notificationCode == SystemSettingsChangedCode)
				    {
				        _preferencesService.UpdateMouseWheelModifiers();
				    }
					break;
				case DocumentNotificationType:
				    var documentNotification = argNotification as IDocumentNotification;
				    if (documentNotification != null)
				    {
				        var sdoc = documentNotification.GetServerDocument();
				        // Document notifications act only on assembly documents this module has
				        // registered; anything else is ignored.
				        if (sdoc != null && IsMbaDocument(sdoc) && _viewInstances.TryGetValue(sdoc, out DocumentViewInstance instance))
				        {
				            switch (notificationCode)
				            {
				                case DocumentDestroyingCode:
				                    ViewReleaseDocumentReference(sdoc);
				                    break;
				                case DocumentZoomRedrawCode:
				                    // A zoom or redraw notice becomes an update command for the
				                    // document's viewer.
				                    instance.ProcessCommand(new Command(Command.CommandType.Command_Update, 1, 0, null, null, null));
				                    break;
				                case DocumentClosingCode:
				                    // Event listening and the viewer stop before the entry is
				                    // removed. After removal, later notifications for this
				                    // document fail the TryGetValue check and do nothing.
				                    instance.DocumentViewForm.ResetEventsListener();
				                    instance.StopViewer();
				                    _viewInstances.Remove(sdoc);
				                    ViewReleaseDocumentReference(sdoc);
				                    break;
                                case DocumentCreatedCode:
                                    AddViewToServerDocument(sdoc);
                                    break;
				            }
				        }
				    }
					break;
			}
		}
		
		protected override void InitializeCommands()
		{
		    _adcommandsHelper = new ADCommandsHelper(this);
		}
		
		#endregion
		#region Utility Methods

		public DocumentViewInstance GetDocumentViewInstance(IServerDocumentView document)
		{
            // The lookup goes by the view's owner document and throws a plain Exception when that
            // document is not registered.
            if (!_viewInstances.TryGetValue(document.GetOwnerDocument(), out DocumentViewInstance instance))
				throw new Exception("Can not find document");
			return instance;
		}

		public DocumentViewInstance GetDocumentViewInstance(String documentFileName)
		{
			// Linear scan with an exact file-name comparison; the first match in dictionary
			// enumeration order is returned.
			foreach (var viewInstance in _viewInstances)
			    if (viewInstance.Key.GetFileName() == documentFileName)
				    return viewInstance.Value;
			
			throw new Exception("Can not find document");
		}
		
		public void OpenDocument(String documentFileName)
		{
			EDP.GlobalVars.EDPWorkspace.DM_OpenProject(documentFileName, true);
		}

		#endregion
		#region IMBA_ServerModule Implementation
		
		public IMBA_ServerDocument LoadAssemblyByPath(String argFullPath)
		{
		    // An assembly already loaded from the same path is reused rather than opened a second
		    // time.
		    IMBA_ServerDocument mad = GetAssemblyByPath(argFullPath);
		    if (mad != null)
		        return mad;

		    // Otherwise a new instance is created, with its kind derived from the path. The as
		    // cast returns null if that document is not an IMBA_ServerDocument.
		    return NewDocumentInstance(DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(argFullPath), argFullPath) as IMBA_ServerDocument;
		}
		
		public IMBA_ServerDocument GetAssemblyByPath(String argFullPath)
		{
		    foreach (IServerDocument serverDoc in _viewInstances.Keys)
		    {
				if (serverDoc.GetFileName() == argFullPath)
			        return serverDoc as IMBA_ServerDocument;
            }
		    return null;
		}
		
		public IMBA_ServerDocument GetAssemblyByDocumentId(int argDocumentID)
		{
			foreach (IServerDocument serverDoc in _viewInstances.Keys)
			{
			    // Only documents that implement IMBA_ServerDocument are checked; null comes back
			    // when no ID matches.
			    if (serverDoc is IMBA_ServerDocument dmd && dmd.GetState_DocumentID() == argDocumentID)
			        return dmd;
			}
			
			return null;
		}

		/// <summary>
		/// Neither factory-based creation path is available here; both throw NotSupportedException.
		/// </summary>
		public IMBA_DataModelFactory CreateDataModelFactory()
		{
			throw new NotSupportedException();
		}

		public IMBA_ServerDocument CreateDocumentFromDataModel(IMBA_DocumentDataModel argDataModel)
		{
			throw new NotSupportedException();
		}

		public IMBA_ViewConfiguration GetState_GlobalViewConfiguration()
		{
			return GlobalViewConfig;
		}

		public IMBA_GeneralConfiguration GetState_GlobalGeneralConfiguration()
		{
			return GlobalGeneralConfig;
		}
		
		#endregion
    }
}
