using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop;
using Melnotro.Edp.ComponentSearch.View.Utils.HelperObjects;
using Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Generics;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.PartRequest;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.X2;
using RT_ClientServerInterface;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// View model of the Components panel: the search sources and the context of the selected
    /// category, the search box, the panel mode (normal or one of the dialogs), the server
    /// connection and the generic component templates.
    /// </summary>
    public sealed class ComponentSearchViewModel : NotifyPropertyChangedBase
    {
        private const int RefreshDelay = 1000; // ms

        private readonly IComponentSearchOptionsManager optionsManager;
        private readonly IServerSearchSourceProvider serverSearchSourceProvider;
        private readonly IGenericComponentsInternalService genericComponentsService;
        private readonly IGenericComponentPlacer genericComponentPlacer;
        private readonly ComponentSearch.Interfaces.IInternalOptions internalOptions;
        private readonly IEventManager eventManager;
        private readonly ILogger logger;

        private CategoryContextViewModel currentCategoryContext;
        private ComponentsPanelMode mode;
        private bool dialogMode;
        private bool inCompactMode;
        private bool isOnline;
        private bool isEditorsLicense;
        private bool isGenericsLoading;
        private IReadOnlyList<PartRequestCommandViewModel> partRequestCommands = new List<PartRequestCommandViewModel>();

        public ComponentSearchViewModel(
            SearchSourcesViewModel searchSourcesViewModel,
            SearchBoxViewModel searchBoxViewModel,
            ComponentDragAndDropManager dragAndDropManager,
            GenericComponentDragAndDropManager genericDragAndDropManager,
            IComponentSearchOptionsManager optionsManager,
            IServerSearchSourceProvider serverSearchSourceProvider,
            IGenericComponentsInternalService genericComponentsService,
            IGenericComponentPlacer genericComponentPlacer,
            ComponentSearch.Interfaces.IInternalOptions internalOptions,
            IEventManager eventManager,
            ILogger logger)
        {
            SearchSourcesViewModel = searchSourcesViewModel;
            SearchBoxViewModel = searchBoxViewModel;
            DragAndDropManager = dragAndDropManager;
            GenericDragAndDropManager = genericDragAndDropManager;
            this.optionsManager = optionsManager;
            this.serverSearchSourceProvider = serverSearchSourceProvider;
            this.genericComponentsService = genericComponentsService;
            this.genericComponentPlacer = genericComponentPlacer;
            this.internalOptions = internalOptions;
            this.eventManager = eventManager;
            this.logger = logger;

            FeatureSupportViewModel = new ComponentSearchFeatureSupportViewModel(this);
            PromotionViewModel = new ComponentSearchPromotionViewModel(this);

            // The context follows the category chosen in the categories panel.
            eventManager.RegisterEventHandler("CategorySelected", OnCategorySelected);
        }

        /// <summary>
        /// Tells apart the filter models of panels that are open at the same time (the panel and
        /// its dialogs).
        /// </summary>
        public string ComponentSearchViewModelId { get; } = Guid.NewGuid().ToString();

        public SearchSourcesViewModel SearchSourcesViewModel { get; }

        public SearchBoxViewModel SearchBoxViewModel { get; }

        public ComponentSearchFeatureSupportViewModel FeatureSupportViewModel { get; }

        public ComponentSearchPromotionViewModel PromotionViewModel { get; }

        public ComponentDragAndDropManager DragAndDropManager { get; }

        public GenericComponentDragAndDropManager GenericDragAndDropManager { get; }

        public string HelpServerName => optionsManager.StaticSettings.HelpServerName;

        public ComponentsPanelMode Mode
        {
            get => mode;
            set => Set(ref mode, value);
        }

        /// <summary>
        /// The panel is shown in one of the search or replace dialogs.
        /// </summary>
        public bool DialogMode
        {
            get => dialogMode;
            set => Set(ref dialogMode, value);
        }

        public bool InCompactMode
        {
            get => inCompactMode;
            set => Set(ref inCompactMode, value);
        }

        /// <summary>
        /// Connected to a server whose source is online.
        /// </summary>
        public bool IsOnline
        {
            get => isOnline;
            private set => Set(ref isOnline, value);
        }

        public CategoryContextViewModel CurrentCategoryContext
        {
            get => currentCategoryContext;
            private set => Set(ref currentCategoryContext, value);
        }

        /// <summary>
        /// Components shown above the results (e.g. the component similar ones are searched for).
        /// </summary>
        public ObservableCollectionEx<ComponentViewModel> TopFixedItems { get; } = new ObservableCollectionEx<ComponentViewModel>();

        public ComponentViewModel SimilarSearchOriginComponent { get; set; }

        public IFindSimilarComponentsViewModel CurrentFindSimilarViewModel { get; set; }

        public ComponentViewModel ReplacementOriginComponent { get; set; }

        /// <summary>
        /// The selection to bring back once the next results arrive (after a refresh).
        /// </summary>
        public IList<GridItemSelectionInfo> ItemSelectionsToRestore { get; set; }

        /// <summary>
        /// The supply chain category last searched in.
        /// </summary>
        public string LastFscComponentCategory { get; set; }

        public IReadOnlyList<PartRequestCommandViewModel> PartRequestCommands
        {
            get => partRequestCommands;
            private set => Set(ref partRequestCommands, value);
        }

        public ObservableCollectionEx<GenericComponentTemplateViewModel> GenericTemplates { get; } = new ObservableCollectionEx<GenericComponentTemplateViewModel>();

        public bool IsGenericsLoading
        {
            get => isGenericsLoading;
            private set => Set(ref isGenericsLoading, value);
        }

        public bool IsGenericPanelVisible => GenericPanelVisibilityConditionsAreMet() && GenericTemplates.Any();

        public event Action<IEnumerable<ComponentViewModel>> SelectedComponentsChanged;

        public event Action DialogAcceptRequested;

        public event Action SettingsSaved;

        /// <summary>
        /// Editing needs an editor licence; without one the panel only searches and places.
        /// </summary>
        public bool GetIsEditorsLicenseValue()
        {
            return isEditorsLicense;
        }

        public void SetIsEditorsLicense(bool value)
        {
            isEditorsLicense = value;
        }

        public void NotifySelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents)
        {
            SelectedComponentsChanged?.Invoke(selectedComponents);
        }

        public void AcceptDialog()
        {
            DialogAcceptRequested?.Invoke();
        }

        /// <summary>
        /// Reads the server connection, builds the sources and selects the first one.
        /// </summary>
        public async Task InitializeAsync()
        {
            UpdateServerConnection();
            ReloadPartRequestCommands();
            await SearchSourcesViewModel.RecreateSourcesAsync().ConfigureAwait(true);
            SearchSourcesViewModel.CategoriesPanel.SelectFirstRootCategory();
            UpdateCurrentContext();
        }

        /// <summary>
        /// Searches the text in the selected category, choosing the first one when none is.
        /// </summary>
        public async Task SearchAsync(string text)
        {
            if (CurrentCategoryContext == null)
            {
                SearchSourcesViewModel.CategoriesPanel.SelectFirstIfNeeded();
                UpdateCurrentContext();
            }

            var context = CurrentCategoryContext?.SearchContextViewModel;
            if (context == null)
            {
                return;
            }

            SearchBoxViewModel.SearchKeywordFilter.Text = text ?? string.Empty;
            await context.SearchAsync(text ?? string.Empty).ConfigureAwait(true);
        }

        public void UpdateServerConnection()
        {
            serverSearchSourceProvider.UpdateSearchSource();
            IsOnline = serverSearchSourceProvider.GetSearchSource()?.IsOffline == false;
            FeatureSupportViewModel.UpdateFeatureInfo();
        }

        public void UpdateAspectsAvailability()
        {
            FeatureSupportViewModel.UpdateAspectsAvailability(logger);
        }

        /// <summary>
        /// Rebuilds the sources; with refreshData the libraries and server data are read again.
        /// </summary>
        public async Task UpdateLibrariesAsync(bool refreshData)
        {
            SearchSourcesViewModel.ResetSourcesCache(refreshData);
            await SearchSourcesViewModel.RecreateSourcesAsync(refreshData).ConfigureAwait(true);
            SearchSourcesViewModel.CategoriesPanel.SelectFirstIfNeeded();
            UpdateCurrentContext();
        }

        public void UpdateUnmanagedLibraries()
        {
            SearchSourcesViewModel.ResetLocalLibrarySourcesCache();
            SearchSourcesViewModel.UpdateSources();
            UpdateCurrentContext();
        }

        public Task PreloadCategoriesAsync()
        {
            return SearchSourcesViewModel.LoadNotExistingSourceContexts();
        }

        /// <summary>
        /// Searches again in the current context, keeping the selection; with
        /// useCanonicalSource the sources are rebuilt from fresh data first.
        /// </summary>
        public async Task RefreshContent(bool useCanonicalSource = false)
        {
            var context = CurrentCategoryContext;
            ItemSelectionsToRestore = context?.SearchContextViewModel.ComponentDetailsViewModel.GetSelectedItemsInfo();

            if (useCanonicalSource)
            {
                await UpdateLibrariesAsync(true).ConfigureAwait(true);
            }

            var current = CurrentCategoryContext;
            if (current != null)
            {
                await current.RefreshContext().ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Refreshes after the server had time to take in a change made by the panel.
        /// </summary>
        public async void RefreshContentWithDelay()
        {
            await Task.Delay(RefreshDelay).ConfigureAwait(true);
            await RefreshContent().ConfigureAwait(true);
        }

        public async Task RefreshLocalLibraryContentAsync(string filePath)
        {
            SearchSourcesViewModel.ResetLocalLibrarySourcesCache();
            var context = SearchSourcesViewModel.GetLocalLibraryContext(filePath);
            if (context != null)
            {
                await context.RefreshContext().ConfigureAwait(true);
            }
        }

        public void OnServerFoldersUpdated(IEnumerable<string> folderGuids)
        {
            serverSearchSourceProvider.OnServerFoldersUpdated(folderGuids.ToList());
        }

        /// <summary>
        /// A component deleted on the server leaves the results it is shown in.
        /// </summary>
        public void ProcessEdmNotification(IEDM_Notification notification)
        {
            var itemGuid = notification?.GetDItemGUID();
            if (string.IsNullOrEmpty(itemGuid))
            {
                return;
            }

            CurrentCategoryContext?.SearchContextViewModel.SearchResultViewModel.RemoveDeletedItemsFromGrid(new List<string> { itemGuid });
        }

        /// <summary>
        /// The part request actions are the host's actions of the component search workflow
        /// tree; there are none while offline.
        /// </summary>
        public void ReloadPartRequestCommands()
        {
            var commands = new List<PartRequestCommandViewModel>();
            var actions = IsOnline
                ? DXP.GlobalVars.Client?.GetGUIManager()?.GetActionItemsFromTree(Consts.PartRequestWorkflowRcsTreeName(PartRequestMode.ComponentSearch))
                : null;
            for (var i = 0; i < (actions?.GetCount() ?? 0); i++)
            {
                var command = new DxpCommand(actions.GetActionItem(i));
                if (command.IsVisible)
                {
                    commands.Add(new PartRequestCommandViewModel
                    {
                        Name = command.Caption,
                        SystemName = command.Caption,
                        Title = command.Caption,
                        Command = new SimpleCommand(command.Action, () => command.IsEnabled)
                    });
                }
            }

            PartRequestCommands = commands;
        }

        /// <summary>
        /// Generic components are offered for a server's components in the normal panel, when the
        /// templates are available.
        /// </summary>
        public bool GenericPanelVisibilityConditionsAreMet()
        {
            return internalOptions.IsGenericComponentsLogicEnabled
                   && !DialogMode
                   && IsOnline
                   && CurrentCategoryContext?.IsManaged == true;
        }

        public async Task LoadGenerics()
        {
            IsGenericsLoading = true;
            try
            {
                var templates = await genericComponentsService.GetAllGenericComponentTemplatesAsync().ConfigureAwait(true);
                var categoryGuid = CurrentCategoryContext?.CategoryViewModel.Guid;
                GenericTemplates.ReplaceAll((templates ?? new IGenericComponentTemplateInfo[0])
                    .Where(t => string.IsNullOrEmpty(categoryGuid) || string.Equals(t.ComponentTypeGuid, categoryGuid, StringComparison.OrdinalIgnoreCase))
                    .Select(t => new GenericComponentTemplateViewModel(t, genericComponentPlacer)));
            }
            finally
            {
                IsGenericsLoading = false;
                RaiseGenericPanelNotifications();
            }
        }

        public void RaiseGenericPanelNotifications()
        {
            RaisePropertyChanged(nameof(IsGenericPanelVisible));
            RaisePropertyChanged(nameof(GenericTemplates));
        }

        public void SaveSettings()
        {
            CurrentCategoryContext?.SaveGridAreaSettingsForCurrentContext();
            CurrentCategoryContext?.SearchContextViewModel.ComponentDetailsViewModel.SaveComponentDetailsSettings();
            SearchSourcesViewModel.SaveStates();
        }

        public void RaiseSettingsSavedEvent()
        {
            SettingsSaved?.Invoke();
        }

        private Task OnCategorySelected()
        {
            UpdateCurrentContext();
            return Task.FromResult(true);
        }

        private void UpdateCurrentContext()
        {
            var context = SearchSourcesViewModel.GetCurrentContext();
            if (context == null || ReferenceEquals(context, CurrentCategoryContext))
            {
                return;
            }

            CurrentCategoryContext = context;
            SearchBoxViewModel.SetCategoryContext(context);
            FeatureSupportViewModel.UpdateWhereUsedAvailability();
        }
    }
}
