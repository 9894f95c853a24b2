/*
 * Backs one row of a found-parts grid. It wraps a ManufacturerPart held in Data and exposes the
 * previews, supply and price info, parameters, datasheets, alternatives and commands that the
 * row's view binds to. Loading waits until the row is activated: setting IsActive runs
 * StartBackgroundLoad, which starts the preview-source and supply-summary loaders and refreshes
 * parameters and highlighting. Selecting a preview source hooks its revision loader, and when that
 * loader finishes it caches revision info that GetSelectedComponent later puts into the
 * PlacementDescriptor used for placement and component drag-drop. Supplier data comes from one
 * SupplierDataLoader task that CreateSupplyInfo shares between the links panel and the summary,
 * while the static services are shared by every row.
 */
using Melnotro.Common.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Behaviors;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.PartSearch.Dto.PartSearch.Templates;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.PartSearch.Engine.Interfaces.ModelPreviews;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.A365Exposure;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;
using Melnotro.Edp.PartSearch.Views.Common.Messages;
using Melnotro.Edp.PartSearch.Views.PartSearch.Alternatives.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.Options.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.Parameters.ViewModels;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.States;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.Search.Common.View.ViewModels.Parameters;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;
using Melnotro.Edp.UI.Interfaces;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.Helpers;
using Melnotro.SupplyChain.Views.Services;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using IPartSearchComponentService = Melnotro.Edp.PartSearch.Engine.Interfaces.IPartSearchComponentService;
using AsyncCommand = Melnotro.Controls.Wpf.AsyncCommand;
using ParametersViewModel = Melnotro.Edp.PartSearch.Views.PartSearch.Parameters.ViewModels.ParametersViewModel;
using SharedAppearanceViewModel = Melnotro.Edp.PartSearch.Views.PartSearch.Options.ViewModels.SharedAppearanceViewModel;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid
{
    public partial class FoundPartViewModel : NotifyPropertyChangedBase, IGridEventSource, ISelectedPinsHost, Melnotro.Edp.Search.Common.View.ViewModels.Details.IPreviewSourceSelectable, ISupportServices
    {
        /// <summary>
        /// Resolved once for the type and shared by every row instance, so every row talks to the
        /// same placer, preview manager, links manager, component service and vault helper.
        /// </summary>
        private readonly static IComponentPlacer ComponentPlacer = ServiceFactory.Instance.GetComponentPlacer();
        private readonly static IPreviewViewModelManager PreviewViewModelManager = ServiceFactory.Instance.GetPreviewViewModelManager();
        private readonly static ISupplierLinksPresentationManager PresentationManager = ServiceFactory.Instance.GetSupplierLinksPresentationManager();
        private readonly static IPartSearchComponentService ComponentService = ServiceFactory.Instance.GetComponentService();
        private readonly static IVaultHelper VaultHelper = SupplyChainEntry.Instance.VaultHelper;

        /// <summary>
        /// Called once per CreateSupplyInfo call; the returned task is handed to both the links
        /// panel and the supply summary, so they read the same load.
        /// </summary>
        internal Func<Task<SupplierData>> SupplierDataLoader { get; }
        private const string PackagingKey = "Packaging";

        /// <summary>
        /// Backing field that ServiceContainer fills on first access.
        /// </summary>
        private IServiceContainer serviceContainer;
        /// <summary>
        /// Shared context whose busy indicator, dispatcher, drag-drop manager, supplier-link
        /// selectability and highlight text this row uses.
        /// </summary>
        internal PartSearchInteractionContext ParentContext { get; }

        internal IBusyIndicator BusyIndicator => ParentContext.BusyIndicator;


        private A365ExposureViewModel a365ExposureViewModel;
        public A365ExposureViewModel A365ExposurePanel
        {
            get { return a365ExposureViewModel; }
            set
            {
                // Notifies both names because IsA365ExposurePanelVisible is derived from whether
                // the panel is null; without the second name the view's visibility binding would
                // not update.
                SetAndNotifyChangedProperties(ref a365ExposureViewModel, value, nameof(A365ExposurePanel), nameof(IsA365ExposurePanelVisible));
            }
        }

        public bool IsA365ExposurePanelVisible => A365ExposurePanel != null;
        /// <summary>
        /// Defaults to false; being virtual lets a derived row type report itself as the last row.
        /// </summary>
        public virtual bool IsLastRow => false;
        public ManufacturerPart Data { get; }
        public PartRequestStateViewModel PartRequestViewModel
        {
            get => partRequestViewModel;
            set => Set(ref partRequestViewModel, value);
        }

        public Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates.PartRequestCommandViewModel[] AvailableCommands
        {
            get => availableCommands;
            set => Set(ref availableCommands, value);
        }

        public bool IsSupplyInfoVisible
        {
            get => isSupplyInfoVisible;
            set => Set(ref isSupplyInfoVisible, value);
        }

        public PartSupplierLinksViewModel SupplyInfo
        {
            get => supplyInfo;
            set => Set(ref supplyInfo, value);
        }

        private Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.States.PartRequestStateViewModel partRequestViewModel;
        private Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates.PartRequestCommandViewModel[] availableCommands;
        private bool isSupplyInfoVisible;
        private PartSupplierLinksViewModel supplyInfo;
        private Melnotro.Edp.Search.Common.View.ViewModels.Common.SupplySummaryViewModel supplySummary;
        /// <summary>
        /// Last result of IsPlacementPossible seen by CanPlaceCommandChanged; starting at null
        /// makes the first call count as a change, whichever way it comes out.
        /// </summary>
        private bool? isPlacementPrevState = null;

        public SupplySummaryViewModel SupplySummary
        {
            get => supplySummary;
            set => Set(ref supplySummary, value);
        }

        /// <summary>
        /// Null while SupplySummary is unset or has no unit price.
        /// </summary>
        public decimal? SupplySummaryPriceValue => SupplySummary?.UnitPrice;

        public string CategoryName => Data?.Category?.Name;

       

        public bool ExistsInContentVault => Data.ExistsInContentVault();

        /// <summary>
        /// Created on first access with this row as owner; the explicit ISupportServices member
        /// returns the same instance, so services registered through it are the ones
        /// HighlightService finds.
        /// </summary>
        protected IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));
        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

        public bool IsFeedbackSystemAvailable => SupplyChainEntry.Instance.PartManager.IsFeedBackSystemAvailable;
        /// <summary>
        /// Looked up from the container on every access; DoHighlight uses a null-conditional call,
        /// so a row with no registered highlight service skips highlighting.
        /// </summary>
        private IHighlightService HighlightService => ServiceContainer.GetService<IHighlightService>();

        public ExportOperationViewModel ExportOperation { get; }
        public ExportOperationViewModel ExportWithParametersOperation { get; }
        public ExportOperationViewModel ExportItemToLibOperation { get; }

        /// <summary>
        /// Lazy wrapper so the content-vault source, and its details loader, is built at most once,
        /// on the first read of ContentVaultPreviewSource; that property reads it with a
        /// null-conditional, so an unset field yields no source.
        /// </summary>
        private readonly Lazy<PreviewSourceViewModel> contentVaultPreviewSource;
        /// <summary>
        /// Static, so every row asks the same part manager; GetAlternativesAsync returns
        /// AlternativesResult.Empty when it is null.
        /// </summary>
        private static IAlternativesSearch AlternativesManager => SupplyChainEntry.Instance.PartManager;
        internal DragDropManager DragDropManager => ParentContext.DragDropManager;
        internal bool IsSupplierLinksSelectable => ParentContext.IsSupplierLinksSelectable;

        public Uri ImageUri { get; }

        /// <summary>
        /// Each read asks the image cache for ImageUri; the callback raises PropertyChanged for
        /// Photo through the dispatcher, so the binding reads the property again and picks up the
        /// cached image.
        /// </summary>
        public ImageSource Photo => CachedImages.FromUrlAsync(ImageUri, () =>
        {
            ParentContext.Dispatcher.Invoke(() => OnPropertyChanged(nameof(Photo)));
        });
       
        public string PhotoTooltip { get; }

        private PreviewSourceViewModel ContentVaultPreviewSource => contentVaultPreviewSource?.Value;

        /// <summary>
        /// Filled by PreLoadRevisionsInfo and copied into PlacementDescriptor.LastRevisionInfo by
        /// GetSelectedComponent.
        /// </summary>
        private IRevisionInfo selectedPreviewRevisionInfo;
        public PreviewSourceViewModel SelectedPreviewSource
        {
            get => selectedPreviewSource;
            set => Set(ref selectedPreviewSource, value);
        }

        public PreviewSourceViewModel NoPreviewSource
        {
            get => noPreviewSource;
            set => Set(ref noPreviewSource, value);
        }

        /// <summary>
        /// Builds a placeholder source whose footprint and symbol previews get null for the details
        /// loader, owner, update callback and drag command; OnVaultsUpdated installs it as
        /// NoPreviewSource.
        /// </summary>
        private static PreviewSourceViewModel GetEmptyPreviewSource()
        {
            return new PreviewSourceViewModel(new PreviewSourceDto
            {
                Footprints = (FootprintsPreviewViewModel)PreviewViewModelManager.CreateFootprintsPreviewViewModel(null, null, null, null, SharedAppearanceViewModel.Instance),
                Symbol = (SymbolPreviewViewModel)PreviewViewModelManager.CreateSymbolPreviewViewModel(null, null, null, null, SharedAppearanceViewModel.Instance),
            });
        }

        /// <summary>
        /// Wrapper that lets the AsyncLazy in GetContentVaultPreviewSource defer the service call
        /// until the lazy value is first awaited.
        /// </summary>
        private static Task<ComponentDetails> GetDetailsImplAsync(ComponentDescriptor component)
        {
            return ComponentService.GetDetailsAsync(component);
        }

        /// <summary>
        /// Awaits the shared lazy details, so the revision loader and the three preview models
        /// together cause at most one details request; the result is null when the details come
        /// back null.
        /// </summary>
        private static async Task<RevisionInfoDto> GetRevisionInfoAsync(AsyncLazy<ComponentDetails> getDetailsAsync)
        {
            var dtoResult = await getDetailsAsync;
            return dtoResult?.RevisionInfo;
        }

        /// <summary>
        /// With ConfigureAwait(false) the DTO is built on whichever thread completes the supplier
        /// load. A missing unit price stays null instead of becoming zero: an amount of 1.5 becomes
        /// 1.5m, while no price gives null.
        /// </summary>
        private static async Task<SupplySummaryDto> GetSupplySummaryAsync(Task<SupplierData> supplierDataLoader)
        {
            var link = await supplierDataLoader.ConfigureAwait(false);
            return new SupplySummaryDto
            {
                StockStatus = link.Summary.TotalAvailableQuantityStatus,
                UnitPrice = link.Summary.UnitPrice == null ? (decimal?)null : Convert.ToDecimal(link.Summary.UnitPrice.Value.Amount),
                UnitPriceStatus = link.Summary.UnitPriceStatus,
                MinimalOrderQuantity = link.Summary.MinimalOrderQuantityStatus,
            };
        }

        private bool isActive;
        private PreviewSourceViewModel selectedPreviewSource;
        private PreviewSourceViewModel noPreviewSource;

        /// <summary>
        /// Lets a grid column bind to a part parameter by name; GetParameterValue decides between
        /// null, empty and the stored value.
        /// </summary>
        public string this[string key]
        {
            get
            {
                return GetParameterValue(key);
            }
        }

        /// <summary>
        /// Creates the report-link view model on first use and reuses it afterwards; Data is passed
        /// as a delegate so the report reads it at send time, and the second delegate returns an
        /// empty string.
        /// </summary>
        private void SendReportCommandExecute()
        {
            if (ReportIssueLinkViewModel == null)
            {
                ReportIssueLinkViewModel = new ReportIssueLinkViewModel(() => Data, () => string.Empty, false);
            }

            ReportIssueLinkViewModel.SendReportCommand.Execute(null);
        }

        public bool IsActive
        {
            get { return isActive; }
            set {
                // Passes StartBackgroundLoad as the action to run on assignment; that method
                // returns at once while IsActive is false, so deactivating a row starts no
                // loading.
                UnconditionalSetAndRun(ref isActive, value, StartBackgroundLoad);
            }
        } 

        public RelayCommand<string> OpenDatasheetCommand { get; }
        public AsyncCommand PlaceCommand { get; }

        public ICommand StartComponentDragDropCommand { get; }
        public ICommand StartDatasheetsDragDropCommand { get; }
        public ICommand StartParametersDragDropCommand { get; }
        public ICommand ToggleSupplyInfoCommand { get; }
        public ICommand LoadAlternativesCommand { get; }
        public ICommand NavigateToPartCommand { get; }

        public ICommand SendReportCommand { get; set; }
        public virtual ReportIssueLinkViewModel ReportIssueLinkViewModel { get; private set; }

        public ComponentBriefViewModel ComponentBrief { get; }
        public ParametersViewModel Parameters { get; }
        public PartAlternativesViewModel Alternatives { get; }
        public Melnotro.Edp.Search.Common.View.ViewModels.Details.DatasheetsViewModel Datasheets { get; }
        public LifecycleStatusLoaderViewModel LifecycleStatus { get; }

        /// <summary>
        /// Null until a part request state is assigned.
        /// </summary>
        internal PartRequestCommandsViewModel ActionCommands => PartRequestViewModel?.Commands;

        public event EventHandler<RowEventArgs> RowSelectAcquired;
        public event EventHandler<RowExpandEventArgs> RowExpandAcquired;

        ObservableCollectionEx<string> ISelectedPinsHost.SelectedPins { get; }

        /// <summary>
        /// Asks the grid, through RowSelectAcquired, to select the given handle; does nothing when
        /// no one has subscribed.
        /// </summary>
        public void SelectRow(int rowHandle)
        {
            RowSelectAcquired?.Invoke(this, new RowEventArgs(rowHandle));
        }

        /// <summary>
        /// Passing true loads even an inactive row. It starts preview-source loading and then
        /// supply-summary loading, refreshes the visible parameters, and queues the search-text
        /// highlight.
        /// </summary>
        public void StartBackgroundLoad(bool dontCheckIfActive = false)
        {
            // do not start tasks when Request dialog is invoked, prevents timeout and hanging processes issues
            if (!IsActive && !dontCheckIfActive)
                return;

            ComponentBrief.PreviewSourcesLoader.Start();
            ComponentBrief.SupplySummaryLoader.Start();

            Parameters.UpdateVisibleParameters();
            // Highlighting is posted to the dispatcher rather than applied here; see DoHighlight.
            DoHighlight();
        }

        /// <summary>
        /// Loads the links and then the summary, one after the other. The summary's loader only
        /// awaits the supplier task that CreateSupplyInfo already created, so it starts no second
        /// supplier fetch. ConfigureAwait(false) means the second load may continue off the UI
        /// thread.
        /// </summary>
        public async Task LoadSupplierLinks()
        {
            await SupplyInfo.LoadAsync().ConfigureAwait(false);
            await SupplySummary.LoadAsync().ConfigureAwait(false);
        }

        public void OnPreviewSourceChanged(PreviewSourceViewModel newSource)
        {
            SelectedPreviewSource = newSource;
            // Removing before adding keeps at most one subscription when the same source is
            // selected again, so PreLoadRevisionsInfo runs only once per load.
            SelectedPreviewSource.RevisionInfoLoader.Loaded -= RevisionInfoLoaderOnLoaded;
            SelectedPreviewSource.RevisionInfoLoader.Loaded += RevisionInfoLoaderOnLoaded;

            // When the loader finishes, its Loaded event caches revision info for placement. The
            // Place command is queried again because IsPlacementPossible depends on
            // SelectedPreviewSource.
            SelectedPreviewSource.RevisionInfoLoader.Start();
            UpdateModelPreviews();

            PlaceCommand.RaiseCanExecuteChanged();
        }

        private void RevisionInfoLoaderOnLoaded(object sender, EventArgs e)
        {
            PreLoadRevisionsInfo();
        }

        /// <summary>
        /// Async void because it is called from an event handler, so the caller cannot await it;
        /// exceptions are therefore handled inside this method.
        /// </summary>
        private async void PreLoadRevisionsInfo()
        {
            try
            {
                // Fetches revision info only when a source with a loader is selected, placement is
                // possible and that source's vault is available; otherwise the previously cached
                // value is left as it is.
                if (SelectedPreviewSource != null && SelectedPreviewSource.RevisionInfoLoader != null && IsPlacementPossible() && ComponentService.IsVaultAvailable(SelectedPreviewSource.SourceGuid))
                {
                    selectedPreviewRevisionInfo = await ComponentService.GetItemRevisionInfo(SelectedPreviewSource.RevisionInfoLoader.RevisionGuid, SelectedPreviewSource.SourceGuid);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }


        /// <summary>
        /// Shows only the preview kinds configured as visible. It runs on selection change and is
        /// also passed as the update callback to each content-vault preview model.
        /// SelectedPreviewSource must be non-null here, as it is dereferenced without checks.
        /// </summary>
        private void UpdateModelPreviews()
        {
            if (SelectedPreviewSource.Footprints.IsConfiguredVisible)
                SelectedPreviewSource.Footprints.Show();

            if (SelectedPreviewSource.Symbol.IsConfiguredVisible)
                SelectedPreviewSource.Symbol.Show();

            if (SelectedPreviewSource.SimulationModel.IsConfiguredVisible)
                SelectedPreviewSource.SimulationModel.Show();
        }

        /// <summary>
        /// Unlike UpdateModelPreviews, shows all three placeholder previews whatever their
        /// configuration, then queries the Place command again.
        /// </summary>
        public void OnNoPreviewSource()
        {
            NoPreviewSource.Footprints.Show();
            NoPreviewSource.Symbol.Show();
            NoPreviewSource.SimulationModel.Show();

            PlaceCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Returns null until the selected source's revision GUID is known, for example right after
        /// a selection and before its revision loader finishes. Once known, it builds a Vault-type
        /// descriptor using the source GUID as the vault, the footprint chosen in the preview, and
        /// the cached revision info.
        /// </summary>
        public PlacementDescriptor GetSelectedComponent()
        {
            if (SelectedPreviewSource?.RevisionInfoLoader?.RevisionGuid == null)
                return null;

            return new PlacementDescriptor()
            {
                Guid = SelectedPreviewSource.RevisionInfoLoader.RevisionGuid,
                Type = ComponentDescriptor.ComponentType.Vault,
                VaultGuid = SelectedPreviewSource.SourceGuid,
                SelectedFootprintGuid = SelectedPreviewSource.Footprints.SelectedGuid,
                LastRevisionInfo = selectedPreviewRevisionInfo
            };
        }

        /// <summary>
        /// Awaits the revision loader's task on the captured context, so the GUID is available
        /// before the descriptor is built; returns null when there is no selected source or loader,
        /// or when GetTask returns null.
        /// </summary>
        public async Task<PlacementDescriptor> LoadAndGetSelectedComponent()
        {
            var tasks = SelectedPreviewSource?.RevisionInfoLoader?.GetTask();
            if (tasks == null)
                return null;

            await tasks.ConfigureAwait(true);
            return GetSelectedComponent();
        }

        /// <summary>
        /// Replaces the loader with a fresh one over GetPreviewSources, resets the placeholder and
        /// clears the selection. Loading restarts here only for an active row; an inactive row
        /// starts it later through StartBackgroundLoad.
        /// </summary>
        public void OnVaultsUpdated()
        {
            ComponentBrief.PreviewSourcesLoader = new PreviewSourcesLoaderViewModel(GetPreviewSources, this);

            NoPreviewSource = GetEmptyPreviewSource();
            SelectedPreviewSource = null;
            if (IsActive)
                ComponentBrief.PreviewSourcesLoader.Start();

            UpdatePartRequestActions();
        }

        /// <summary>
        /// Only a change in placement availability refreshes the actions. For example, false then
        /// false does nothing, while false then true calls UpdatePartRequestActions(true) and
        /// stores true.
        /// </summary>
        public void CanPlaceCommandChanged(object sender, EventArgs e)
        {          
            var currPlacementState = IsPlacementPossible();
            if (isPlacementPrevState != currPlacementState)
            {
                UpdatePartRequestActions(true);
                isPlacementPrevState = currPlacementState;
            }
        }
        /// <summary>
        /// Default actions are refreshed only when asked; both calls are skipped when no part
        /// request state is set.
        /// </summary>
        internal void UpdatePartRequestActions(bool updateDefaultActions = false)
        {
            PartRequestViewModel?.UpdateActions();
            if (updateDefaultActions)
                PartRequestViewModel?.UpdateDefaultActions();
        }


        /// <summary>
        /// Calls SupplierDataLoader once and gives the same task to the links and to the summary,
        /// so a rebuild, such as after a settings change, makes one fresh load that both use.
        /// </summary>
        private void CreateSupplyInfo()
        {
            Task<SupplierData> getSupplierLinksPresentationAsync = SupplierDataLoader();
            SupplyInfo = new PartSupplierLinksViewModel(getSupplierLinksPresentationAsync, this);
            SupplySummary = new SupplySummaryViewModel(() => GetSupplySummaryAsync(getSupplierLinksPresentationAsync));
        }

        /// <summary>
        /// Returns AlternativesResult.Empty without a request when no part manager exists;
        /// otherwise builds a request from the part's provider info and id.
        /// </summary>
        private async Task<AlternativesResult> GetAlternativesAsync()
        {
            if (AlternativesManager == null)
                return AlternativesResult.Empty;

            var request = AlternativesRequest.Create(Data.ProviderInfo, Data.Id, 10);
            var result = await AlternativesManager.GetAlternativesAsync(request).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// Returns null when the part is not in the content vault, and GetPreviewSources then
        /// leaves it out. The three preview models and the revision loader share one AsyncLazy, so
        /// component details are requested at most once for this source.
        /// </summary>
        private PreviewSourceViewModel GetContentVaultPreviewSource()
        {
            if (!Data.ExistsInContentVault())
                return null;
                        
            // The same vault GUID constant is used here, for the source name and for SourceGuid,
            // so placement and vault-availability checks all refer to the same vault.
            var contentVaultComponent = new ComponentDescriptor() { Type = ComponentDescriptor.ComponentType.ContentVault, Guid = Data.GetContentVaultItemGiud(), VaultGuid = "B7D15EC3-160A-466F-A46C-7801FE6295A7" };
            var getDetailsAsync = new AsyncLazy<ComponentDetails>(() => GetDetailsImplAsync(contentVaultComponent));

            var footprintsVM = (FootprintsPreviewViewModel)PreviewViewModelManager.CreateFootprintsPreviewViewModel(getDetailsAsync, this, UpdateModelPreviews, StartComponentDragDropCommand, SharedAppearanceViewModel.Instance);
            var symbolVM = (SymbolPreviewViewModel)PreviewViewModelManager.CreateSymbolPreviewViewModel(getDetailsAsync, this, UpdateModelPreviews, StartComponentDragDropCommand, SharedAppearanceViewModel.Instance);
            var simModelVM = (SimModelPreviewViewModel)PreviewViewModelManager.CreateSimulationPreviewViewModel(getDetailsAsync, this, UpdateModelPreviews, StartComponentDragDropCommand, SharedAppearanceViewModel.Instance);

            // Revision info is read from the same lazy details that feed the previews.
            var revisionInfoLoaderVM = new RevisionInfoLoaderViewModel(() => GetRevisionInfoAsync(getDetailsAsync));

            return new PreviewSourceViewModel(new PreviewSourceDto
            {
                SourceName = VaultHelper.GetVaultName("B7D15EC3-160A-466F-A46C-7801FE6295A7"),
                SourceGuid = "B7D15EC3-160A-466F-A46C-7801FE6295A7",
                IsManaged = true,
                Footprints = footprintsVM,
                Symbol = symbolVM,
                RevisionInfoLoader = revisionInfoLoaderVM,
                SimulationModel = simModelVM
            });
            
        }

        /// <summary>
        /// Returns an already-completed task holding zero or one source: the content-vault source
        /// when it exists, otherwise an empty list.
        /// </summary>
        private Task<IEnumerable<PreviewSourceViewModel>> GetPreviewSources()
        {
            var list = new List<PreviewSourceViewModel>();
            if (ContentVaultPreviewSource != null)
                list.Add(ContentVaultPreviewSource);

            return Task.FromResult((IEnumerable<PreviewSourceViewModel>)list);
        }




        private void StartLoadAlternatives()
        {
            Alternatives.Start();
        }

        /// <summary>
        /// Input priority is lower than data binding and rendering, so the highlight runs after
        /// that pending dispatcher work.
        /// </summary>
        private void DoHighlight()
        {
            ParentContext.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                HighlightService?.SetText(ParentContext.TextToHighlight);
            }));
        }

        /// <summary>
        /// Records the analytics action, then opens an external URL built from the part's
        /// manufacturer and part number.
        /// </summary>
        private void NavigateToPart()
        {
            PartSearchAnalytics.TrackAction(PartSearchAnalytics.ActionType.ManufacturerNavigate);
            UriUtils.NavigateUrl(OctopartApi.GetOctopartUrl(Data.Manufacturer, Data.PartNumber));
        }
        /// <summary>
        /// Holding either Ctrl key means the selection is being extended, so ResetSelection leaves
        /// the supplier-link selection alone.
        /// </summary>
        private bool CanResetSelection()
        {
            return !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl);
        }
        public void ResetSelection()
        {
            if (CanResetSelection())
            {
                SupplyInfo.ClearSelection(null);
            }
        }

        /// <summary>
        /// Wraps the shared busy indicator in a disposable scope for use in a using block.
        /// </summary>
        private BusyScope Busy()
        {
            return new BusyScope(BusyIndicator);
        }

        /// <summary>
        /// Tells the grid, through RowExpandAcquired, to expand or collapse the row based on the
        /// current visibility; supplier links start loading only when the panel is shown.
        /// </summary>
        private void ToggleSupplyInfo(RowData rowData)
        {
            var rowHanlde = rowData.RowHandle.Value;
            RowExpandAcquired?.Invoke(this, new RowExpandEventArgs(rowHanlde, IsSupplyInfoVisible));

            if (IsSupplyInfoVisible)
            {
                SupplyInfo.Start();
            }
        }

        /// <summary>
        /// Placement needs a selected source, an available placer service, and a placer that
        /// accepts that source's vault; the checks short-circuit in that order.
        /// </summary>
        private bool IsPlacementPossible()
        {
            return SelectedPreviewSource != null && ComponentPlacer.IsServiceAvailable() && ComponentPlacer.IsPlacementPossible(SelectedPreviewSource.SourceGuid);
        }
       
        /// <summary>
        /// Returns without going busy when there is no loader. Otherwise it waits for the revision
        /// info before building the descriptor so the GUID is set; the busy scope covers both the
        /// load and the placement, and errors are shown to the user rather than thrown.
        /// </summary>
        private async Task PlaceComponentAsync()
        {
            try
            {
                var revisionInfoLoader = SelectedPreviewSource?.RevisionInfoLoader;
                if (revisionInfoLoader == null)
                    return;

                using (Busy())
                {
                    await revisionInfoLoader.LoadAsync().ConfigureAwait(true);
                    var selectedComponent = GetSelectedComponent();                   
                    await ComponentPlacer.PlaceAsync(selectedComponent).ConfigureAwait(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// A null or empty path falls back to the part's own datasheet URL.
        /// </summary>
        private void NavigateDatasheetUrl(string path)
        {
            PartSearchAnalytics.TrackAction(PartSearchAnalytics.ActionType.DatasheetClick);
            UriUtils.NavigateUrl(!string.IsNullOrEmpty(path) ? path : Data.GetDatasheetUrl());
        }

        /// <summary>
        /// The descriptor is taken at mouse-down, so it is null if the selected source's revision
        /// has not loaded yet.
        /// </summary>
        private void StartComponentDragDrop(MouseButtonEventArgs eventArgs)
        {
            var dragDropInfo = new ComponentDragDropInfo()
            {
                EventArgs = eventArgs,
                Source = new ComponentDragDropSource(BusyIndicator, null, GetSelectedComponent())
            };

            DragDropManager.LeftMouseButtonDown(dragDropInfo);
        }

        /// <summary>
        /// Copies the selected URIs and names into a list at mouse-down, so selection changes
        /// during the drag do not alter what is dragged; the drag image is only drawn when the
        /// source calls the painter delegate.
        /// </summary>
        private void StartDatasheetsDragDrop(MouseButtonEventArgs eventArgs)
        {
            if (!Datasheets.SelectedItems.Any())
                return;

            var datasheetsInfoItems = Datasheets.SelectedItems.Select(x => new
            {
                AbsoluteUri = x.Uri.AbsoluteUri,
                DisplayName = x.DisplayName
            }).ToList();

            var dragDropInfo = new DatasheetsDragDropInfo()
            {
                EventArgs = eventArgs,
                Source = new DatasheetsDragDropSource(BusyIndicator, () => new DatasheetsDragDropPainter().DrawDragImage(datasheetsInfoItems.Select(d => d.DisplayName).ToList()), datasheetsInfoItems.Select(d => d.AbsoluteUri))
            };

            DragDropManager.LeftMouseButtonDown(dragDropInfo);
        }

        private void StartParametersDragDrop(MouseButtonEventArgs eventArgs)
        {
            if (!Parameters.SelectedItems.Any())
                return;

            // Two selected parameters with the same Name make ToDictionary throw an
            // ArgumentException.
            var nameValuePairs = Parameters.SelectedItems.ToDictionary(item => item.Name, item => item.Value);
            Func<System.Drawing.Bitmap> onCreate = () => new ParametersDragDropPainter().DrawDragImage(nameValuePairs);
            var dragDropInfo = new ParametersDragDropInfo()
            {
                EventArgs = eventArgs,
                Source = new ParametersDragDropSource(BusyIndicator, onCreate, nameValuePairs)
            };

            DragDropManager.LeftMouseButtonDown(dragDropInfo);
        }
        /// <summary>
        /// Only presentation-option changes rebuild supply info. The brief's summary loader is
        /// pointed at the new summary before it starts, because CreateSupplyInfo replaced the
        /// object the brief held.
        /// </summary>
        private void OnSearchSettingsUpdatedMessage(SearchSettingsUpdatedMessage msg)
        {
            if (msg.PresentationOptionsUpdated)
            {
                CreateSupplyInfo();
                SupplyInfo.Start();
                ComponentBrief.SupplySummaryLoader = SupplySummary;
                SupplySummary.Start();
            }
        }

        /// <summary>
        /// Gives one of three results: null when the part has no parameter map, an empty string
        /// when the key is absent, and the stored value otherwise.
        /// </summary>
        private string GetParameterValue(string key)
        {
            if (Data.Parameters == null)
                return null;

            if (!Data.Parameters.TryGetValue(key, out string value))
                return string.Empty;

            return value;
        }

        /// <summary>
        /// The argument is ignored; the command is enabled only when the part has a datasheet, the
        /// same URL NavigateDatasheetUrl falls back to for an empty path.
        /// </summary>
        private bool CanOpenDatasheet(string str)
        {
            return Data.HasDatasheet();
        }
    }
}
