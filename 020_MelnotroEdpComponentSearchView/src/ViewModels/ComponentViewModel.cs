/*
 * Wraps one component search result (an IComponentInfo) as a bindable WPF row and details source.
 * It exposes the result's name, parameters and revision state, the sub-view-models for brief,
 * parts, parameters, previews, datasheets, references and where-used, and commands for place,
 * drag-and-drop, edit, clone, part choices, history and vault browsing. Slow data comes from
 * AsyncLazy fields, so every method that awaits one shares a single fetch. The summary
 * manufacturer part is read by the photo, lifecycle, datasheet and supply summary methods.
 * Placement and drag-and-drop first make the symbol and footprint previews load, then read the
 * user's selection, and report failures with the innermost exception message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Common.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto.Dialogs;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services;
using Melnotro.Edp.ComponentSearch.View.Properties;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.ComponentSearch.View.Utils.DragAndDrop;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Parameters;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.View.Converters;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.UI.Interfaces;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Helpers;
using Melnotro.SupplyChain.Views.Services;
using Dto = Melnotro.Edp.ComponentSearch.Interfaces.Dto;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    [DebuggerDisplay("{Name}:{component.Guid}")]
    public sealed partial class ComponentViewModel : NotifyPropertyChangedBase, ISelectedPinsHost, IGridRow
    {
        /// <summary>
        /// The wrapped search result, checked for null in the constructor; nearly every property
        /// and action reads from or delegates to it.
        /// </summary>
        private readonly IComponentInfo component;
        private readonly ICommandSender commandSender;
        private readonly ComponentDragAndDropManager dragAndDropManager;
        private readonly ICommand startDragDropCommand;
        /// <summary>
        /// Fixed at construction: true when the component is an IManagedComponentInfo reporting
        /// online, or is an IServerModelItem. It gates server reference lookups and the vault
        /// explorer command.
        /// </summary>
        private readonly bool isOnline;

        /// <summary>
        /// Lazily started fetch of the symbol, footprint, simulation and other model previews;
        /// awaiting it from several methods reuses one task instead of fetching again.
        /// </summary>
        private AsyncLazy<ComponentModels> getModelsAsync;
        private AsyncLazy<List<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart>> getManufacturerPartsAsync;
        /// <summary>
        /// The single manufacturer part used for summaries. Its task result may be null, and each
        /// reader turns that into a null result rather than throwing.
        /// </summary>
        private AsyncLazy<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart> getManufacturerPartForSummaryAsync;
        /// <summary>
        /// Item links read by GetReferences, and only when the component is online.
        /// </summary>
        private AsyncLazy<List<ItemLinkDto>> getReferencesAsync;

        private ComponentBriefViewModel componentBrief;
        private ManufacturerPartsViewModel manufacturerPartsView;
        private ComponentParametersViewModel parametersView;
        private PreviewSourceViewModel previewSource;
        private DatasheetsViewModel datasheetsView;
        private ReferencesViewModel referencesView;
        private WhereUsedViewModel whereUsedView;
        /// <summary>
        /// Cache for RevisionStateColor, so the colour is converted at most once per instance.
        /// </summary>
        private Color? revisionStateColor;
        /// <summary>
        /// Guard read by EnsureInitialized; while false, each call rebuilds the sub-view-models.
        /// </summary>
        private bool isInitialized;

        private void TrackPlacement(PlacementInvokeMethod placementInvokeMethod)
        {
            ComponentSearchAnalytics.TrackPlacement(placementInvokeMethod);
        }

        /// <summary>
        /// The checks run in order, so dialog mode wins over compact mode: with both flags true,
        /// Modal is reported.
        /// </summary>
        private void TrackUiMode()
        {
            ComponentSearchAnalytics.TrackUiMode(
                ComponentSearchViewModel.DialogMode ? UiMode.Modal :
                ComponentSearchViewModel.InCompactMode ? UiMode.Compact :
                UiMode.Standard);
        }

        public bool IsLastRow => false;

        public string Name => component.Name;

        public string ComponentRevision => component.RevisionHrid;

        public string PlaceCommandHeader => string.Format(Resources.PlaceHeaderFormat, Name);

        /// <summary>
        /// A missing or whitespace-only revision identifier falls back to the default header
        /// instead of formatting an empty value.
        /// </summary>
        public string NavigateToHeader => string.IsNullOrWhiteSpace(ComponentRevision) ?
            Resources.NavigateHeaderDefault : string.Format(Resources.NavigateHeaderFormat, ComponentRevision);

        public string CategoryId => component.Category;

        /// <summary>
        /// The unfiltered parameters; GetDisplayedParameters gives the filtered form for file-based
        /// sources.
        /// </summary>
        public IReadOnlyDictionary<string, string> Parameters => component.DisplayedParametersValuesByName;

        /// <summary>
        /// Set only when the current search source is a server models source; null for every other
        /// source.
        /// </summary>
        private readonly ModelKind? serverModelKind;

        /// <summary>
        /// A key this component lacks yields an empty string instead of throwing, so bound columns
        /// for absent parameters show blank.
        /// </summary>
        public string this[string key] => component.DisplayedParametersValuesByName.TryGetValue(key, out string val) ? val : string.Empty;

        public IReadOnlyCollection<Dto.ComponentParameter> ComponentParameters => component.DisplayedParameters;

        public string Guid => component.Guid;

        public string ItemGuid => component.ItemGuid;

        public string SourceGuid => component.SourceGuid;

        public bool IsManaged => component.IsManaged;

        /// <summary>
        /// True only for a managed component whose server is not reachable. The three
        /// IsManagedAndOffline predicates at the end of the class all return it.
        /// </summary>
        private bool IsManagedOffline => !isOnline && IsManaged;

        /// <summary>
        /// Managed components are keyed by item GUID, which is shared across revisions; unmanaged
        /// ones have only their own GUID.
        /// </summary>
        public string RevisionlessGuid => IsManaged ? component.ItemGuid : component.Guid;

        /// <summary>
        /// Never null after construction, because the constructor throws when it or its
        /// drag-and-drop manager is missing.
        /// </summary>
        public ComponentSearchViewModel ComponentSearchViewModel { get; }

        /// <summary>
        /// Not null-checked, yet the part-choice command and UpdateModelPreviews dereference it.
        /// </summary>
        public ComponentDetailsViewModel ComponentDetailsViewModel { get; }

        /// <summary>
        /// The sub-view-model setters are private and go through Set, so bound panels are notified
        /// whenever these are replaced.
        /// </summary>
        public ComponentBriefViewModel ComponentBrief
        {
            get => componentBrief;
            private set => Set(ref componentBrief, value);
        }

        public ManufacturerPartsViewModel ManufacturerPartsView
        {
            get => manufacturerPartsView;
            private set => Set(ref manufacturerPartsView, value);
        }

        public ComponentParametersViewModel ParametersView
        {
            get => parametersView;
            private set => Set(ref parametersView, value);
        }

        public PreviewSourceViewModel PreviewSource
        {
            get => previewSource;
            private set => Set(ref previewSource, value);
        }

        public DatasheetsViewModel DatasheetsView
        {
            get => datasheetsView;
            private set => Set(ref datasheetsView, value);
        }

        public ReferencesViewModel ReferencesView
        {
            get => referencesView;
            private set => Set(ref referencesView, value);
        }

        public WhereUsedViewModel WhereUsedView
        {
            get => whereUsedView;
            private set => Set(ref whereUsedView, value);
        }

        /// <summary>
        /// The parameter names how placement was invoked; null skips placement tracking but still
        /// records the UI mode.
        /// </summary>
        public AsyncCommand<PlacementInvokeMethod?> PlaceCommand { get; }

        public ICommand DragAndDropCommand { get; }

        public ICommand EditCommand { get; }

        public ICommand CreateOrEditPclCommand { get; }

        public ICommand ShowItemHistoryCommand { get; }

        public ICommand ShowWithVaultExplorerCommand { get; }

        public ICommand CloneCommand { get; }

        public SearchSourceType SourceType { get; }

        public IComponentInfo Component => component;

        /// <summary>
        /// Server model searches of kind SchComponent show the SchComponent icon. Every other case
        /// shows the component's own source type.
        /// </summary>
        public SearchSourceType SourceTypeForColumnIcon { get; }

        /// <summary>
        /// Reads the "Revision State" parameter from the displayed values and gives an empty string
        /// when it is absent.
        /// </summary>
        public string RevisionState => Parameters.TryGetValue("Revision State", out string val) ? val : string.Empty;

        /// <summary>
        /// On first read the component's PCB colour is converted and stored in the nullable field;
        /// later reads return the stored value.
        /// </summary>
        public Color RevisionStateColor => revisionStateColor ?? (Color)(revisionStateColor = Melnotro.Edp.UI.Utils.ColorUtils.PcbColorToColor(component.GetRevisionStateColor())).Value;

        public ComponentAdditionalActionsViewModel ComponentAdditionalActionsViewModel { get; private set; }

        /// <summary>
        /// Pin names selected for this component, kept for ISelectedPinsHost.
        /// </summary>
        public ObservableCollectionEx<string> SelectedPins { get; } = new ObservableCollectionEx<string>();

        /// <summary>
        /// Stores collaborators and derives the online flag, the server model kind and the icon
        /// source type. It builds commands whose CanExecute predicates read the search view model's
        /// current mode each time.
        /// </summary>
        internal ComponentViewModel(IComponentInfo component, ICommandSender commandSender,
            ComponentSearchViewModel componentSearchViewModel,
            ComponentDetailsViewModel componentDetailsViewModel)
        {
            this.component = component ?? throw new ArgumentNullException(nameof(component));
            this.commandSender = commandSender ?? throw new ArgumentNullException(nameof(commandSender));
            this.isOnline = ((component as IManagedComponentInfo)?.IsOnline ?? false) || component is IServerModelItem;
            // A null search view model and a null drag-and-drop manager both end here with the
            // same ArgumentNullException, before any property is assigned from them.
            this.dragAndDropManager = componentSearchViewModel?.DragAndDropManager ?? throw new ArgumentNullException("DragAndDropManager");
            this.SourceType = component.SourceType;
            this.ComponentSearchViewModel = componentSearchViewModel;
            this.ComponentDetailsViewModel = componentDetailsViewModel;

            // If any link in this chain is null, or the source is not a server models source,
            // serverModelKind stays null.
            if (this.ComponentSearchViewModel?.CurrentCategoryContext?.SearchSource is IServerModelsSearchSource serverModelSource)
            {
                this.serverModelKind = serverModelSource.Kind;
            }

            // Example: a server models search of kind SchComponent on a component whose SourceType
            // is Managed shows the SchComponent icon, while its SourceType stays Managed.
            if (this.serverModelKind.HasValue &&
                this.serverModelKind.Value == ModelKind.SchComponent)
                this.SourceTypeForColumnIcon = SearchSourceType.SchComponent;
            else
                this.SourceTypeForColumnIcon = this.SourceType;

            // Only placement and drag-and-drop are wrapped with reporting; the other commands run
            // unwrapped.
            this.PlaceCommand = new AsyncCommand<PlacementInvokeMethod?>(PlaceAsync, CanPlace).WithReporting("PlaceCommand", this);
            this.DragAndDropCommand = new AsyncCommand(StartDragAndDropAsync, CanDragAndDrop).WithReporting("DragAndDropCommand", this);
            this.CreateOrEditPclCommand = new AsyncCommand(CreateOrEditPclCommandExecuteAsync, CanCreateOrEditPcl);
            this.EditCommand = new SimpleCommand(Edit, CanEdit);
            this.ShowItemHistoryCommand = new SimpleCommand(ShowItemHistory, CanShowItemHistory, false);
            // Vault explorer needs an online managed component and is disabled when
            // ShellState.IsCircuitStudio is true.
            this.ShowWithVaultExplorerCommand = new SimpleCommand(ShowInVaultExplorer, () =>
                isOnline &&
                IsManaged &&
                !ShellState.IsCircuitStudio
            );
            this.CloneCommand = new SimpleCommand(Clone);
            // Forwards mouse-down events to the shared drag-and-drop manager.
            this.startDragDropCommand = new RelayCommand<MouseButtonEventArgs>(StartDragDrop);
        }

        /// <summary>
        /// For the five file-based source types, this builds a new dictionary without the excluded
        /// names. Example: a local library component with "Comment" and "Value" keeps only "Value".
        /// Every other source returns the component's dictionary itself.
        /// </summary>
        private IReadOnlyDictionary<string, string> GetDisplayedParameters()
        {
            if (SourceType == SearchSourceType.LocalMultipartComponentDb ||
                SourceType == SearchSourceType.LocalMultipartComponentLibrary ||
                SourceType == SearchSourceType.SchComponent ||
                SourceType == SearchSourceType.SchComponentLibrary ||
                SourceType == SearchSourceType.LocalModelLibrary)
            {
                return component.DisplayedParametersValuesByName
                    .Where(x => !excludedFileBasedParameters.Contains(x.Key))
                    .ToDictionary(x => x.Key, x => x.Value);
            }

            return component.DisplayedParametersValuesByName;
        }

        /// <summary>
        /// Returns null without querying when lifecycle is unsupported, so callers must accept a
        /// null revision.
        /// </summary>
        private async Task<RevisionInfoDto> GetRevisionInfoAsync()
        {
            return ComponentSearchViewModel.FeatureSupportViewModel.LifecycleFeatureSupported ? await component.GetRevisionInfoAsync() : null;
        }

        /// <summary>
        /// Rebuilds the sub-view-models on every call until isInitialized becomes true.
        /// Drag-and-drop calls it because its getters read PreviewSource.
        /// </summary>
        public void EnsureInitialized()
        {
            if (isInitialized)
            {
                return;
            }

            UpdateViewModels();
        }

        /// <summary>
        /// Compared case-insensitively, so "comment" or "SOURCE" are filtered too.
        /// </summary>
        private static readonly HashSet<string> excludedFileBasedParameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "Name", "Comment", "Description", "Library", "Design Item ID", "Source" };

        /// <summary>
        /// With an explicit reference, its export command decides. Without one, navigation needs
        /// loaded results with a non-null first reference, and ReferencesView must already exist.
        /// </summary>
        private bool CanNavigateDefaultReference(ReferenceViewModel reference)
        {
            if (reference != null)
            {
                return reference.ExportCommand.CanExecute(null);
            }

            return ReferencesView.HasResult && ReferencesView.References?.FirstOrDefault() != null;
        }


        /// <summary>
        /// Uses the given reference, or else the first loaded one; with nothing to navigate it
        /// returns without action.
        /// </summary>
        private void NavigateDefaultReference(ReferenceViewModel reference)
        {
            ReferenceViewModel ref2Navigate = reference ?? ReferencesView.References.FirstOrDefault();
            if (ref2Navigate == null)
            {
                return;
            }

            ref2Navigate.ExportCommand.Execute(null);
        }

        /// <summary>
        /// Only the place command is re-queried; the other commands keep their last CanExecute
        /// state until WPF asks again.
        /// </summary>
        public void RaiseCommandCanExecuteStateChanged()
        {
            this.PlaceCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Uses the user's chosen symbol part once the symbol preview is loaded, and part 1 before
        /// that.
        /// </summary>
        private int GetSelectedOrDefaultSymbolPart()
        {
            return PreviewSource.Symbol.IsLoaded ? PreviewSource.Symbol.SelectedIndex : 1;
        }

        /// <summary>
        /// Prefers the footprint selected in the loaded preview. Otherwise it picks the default
        /// footprint, then the first one. Example: footprints [A, B(default)] give B; with no
        /// default, A; an empty list gives a null GUID and name.
        /// </summary>
        private string GetSelectedOrDefaultFootprintGuid(out string footprintName)
        {
            string fpGuid;

            if (PreviewSource.Footprints.IsLoaded)
            {
                fpGuid = PreviewSource.Footprints.SelectedGuid;
                footprintName = PreviewSource.Footprints.SelectedName;
            }
            else
            {
                // Blocks the calling thread until the models task finishes; the callers'
                // WaitCursor shows the wait.
                var componentModels = AsyncHelper.RunSync(() => this.getModelsAsync.Value);
                var defaultFp = componentModels.Footprints.FirstOrDefault(fp => fp.IsDefault) ?? componentModels.Footprints.FirstOrDefault();
                fpGuid = defaultFp?.Guid;
                footprintName = defaultFp?.Name;
            }

            return fpGuid;
        }

        /// <summary>
        /// Builds the identifier of a vault component: item, revision and vault GUIDs plus the
        /// current footprint and symbol part choice.
        /// </summary>
        public ManagedComponentId GetManagedId()
        {
            // The wait cursor stays until the using block ends, covering the synchronous model
            // fetch in the footprint lookup.
            using (new WaitCursor())
            {
                int symbolPartIndex = GetSelectedOrDefaultSymbolPart();
                string fpGuid = GetSelectedOrDefaultFootprintGuid(out string fpName);
                {
                    return new ManagedComponentId
                    {
                        ItemGuid = component.ItemGuid,
                        RevisionGuid = component.Guid,
                        VaultGuid = component.SourceGuid,
                        FootprintGuid = fpGuid,
                        FootprintName = fpName,
                        SymbolPartIndex = symbolPartIndex
                    };
                }
            }
        }

        /// <summary>
        /// Like GetManagedId, but carries the revision to use for replacement and the vault's name.
        /// Server model items are rejected up front.
        /// </summary>
        public ManagedComponentIdWithRevision GetManagedIdWithRevision()
        {
            if (component is IServerModelItem)
            {
                throw new NotSupportedException("GetManagedIdWithRevision not supported with Model Items");
            }

            using (new WaitCursor())
            {
                int symbolPartIndex = GetSelectedOrDefaultSymbolPart();
                string fpGuid = GetSelectedOrDefaultFootprintGuid(out string fpName);
                {
                    // Revision is read with .Result, which blocks here; a failed fetch surfaces as
                    // an AggregateException from this getter.
                    return new ManagedComponentIdWithRevision
                    {
                        Revision = component.GetRevisionForReplace().Result,
                        VaultGuid = component.SourceGuid,
                        VaultHrid = component.SourceName,
                        FootprintGuid = fpGuid,
                        FootprintName = fpName,
                        SymbolPartIndex = symbolPartIndex
                    };
                }
            }
        }

        /// <summary>
        /// Identifies a library component by its name as the design item ID and its full source
        /// path, with the same footprint and part choice.
        /// </summary>
        public LibraryComponentId GetUnmanagedId()
        {
            using (new WaitCursor())
            {
                int symbolPartIndex = GetSelectedOrDefaultSymbolPart();
                string fpGuid = GetSelectedOrDefaultFootprintGuid(out string fpName);
                {
                    return new LibraryComponentId
                    {
                        FootprintGuid = fpGuid,
                        FootprintName = fpName,
                        DesignItemId = component.Name,
                        LibraryPath = component.FullSourcePath,
                        SymbolPartIndex = symbolPartIndex
                    };
                }
            }
        }

        /// <summary>
        /// Picks the highest-priority part by ManufacturerPartPriorityHelper ordering; a null or
        /// empty part list gives null.
        /// </summary>
        private async Task<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart> GetManufacturerPartForSummaryAsync()
        {
            var mps = await getManufacturerPartsAsync;
            if (mps is null)
            {
                return null;
            }

            return ManufacturerPartPriorityHelper.OrderByPriority(mps).FirstOrDefault();
        }

        /// <summary>
        /// Gives null when there is no summary part or when the supplier links produce no
        /// presentation entries. Otherwise it returns stock and price status from the summary
        /// computed with the current presentation options.
        /// </summary>
        private async Task<SupplySummaryDto> GetSupplySummaryAsync()
        {
            var mp = await getManufacturerPartForSummaryAsync;
            if (mp is null)
            {
                return null;
            }

            var manager = new SupplierLinksPresentationManager();
            var presentation = manager.GetPresentationAndSummary(mp.SupplierLinks, PresentationOptions.Current, out var summary);
            if (!presentation.Any())
            {
                return null;
            }

            return new SupplySummaryDto
            {
                StockStatus = summary.TotalAvailableQuantityStatus,
                UnitPriceStatus = summary.UnitPriceStatus
            };
        }

        /// <summary>
        /// Gathers references in order: server model items get none. Online components get vault
        /// links of one link type. Parameter links are added next. If the list is still empty, the
        /// first non-blank datasheet URL among the manufacturer parts is added.
        /// </summary>
        private async Task<IList<ReferenceViewModel>> GetReferences(IReadOnlyCollection<ParametersLinkDto> parametersLinks)
        {
            List<ReferenceViewModel> refs = new List<ReferenceViewModel>();
            if (component is IServerModelItem)
            {
                return refs;
            }

            if (isOnline)
            {
                List<ItemLinkDto> componentReferences = await getReferencesAsync;
                if (componentReferences != null)
                {
                    // Only item links whose LinkType equals this fixed identifier, compared
                    // case-insensitively, become document references.
                    refs.AddRange(componentReferences.Where(itemLink => string.Equals(itemLink.LinkType, "3F4AE0F7-CE34-4626-B5AE-C87D2E3AE56D", StringComparison.OrdinalIgnoreCase)).Select(data =>
                    {
                        Dictionary<string, string> dict = data.Parameters.ToDictionary(p => p.Name, v => v.Value);
                        string fileName = dict.ContainsKey("FileName") ? dict["FileName"] : string.Empty;
                        string caption = dict.ContainsKey("Caption") ? dict["Caption"] : string.Empty;
                        string childItemGuid = data.СhildItemGuid;
                        ReferenceContentType refContentType = ContentTypeConverter.GetReferenceContentType(fileName);
                        // The file's URL is resolved through a delegate, so the path is only
                        // fetched when the reference is used.
                        return new ReferenceViewModel(() => GetReferenceUrl(childItemGuid, fileName), caption, refContentType, fileName);
                    }));
                }
            }

            if (parametersLinks != null)
            {
                // Relative parameter link URLs are resolved against the component's library folder
                // before being stored.
                refs.AddRange(parametersLinks.Select(parameterLink => new ReferenceViewModel(parameterLink.Description, CompleteUrlIfNeeded(parameterLink.Url))));
            }

            if (!refs.Any())
            {
                var mps = await getManufacturerPartsAsync;
                if (mps != null)
                {
                    foreach (var mp in mps)
                    {
                        if (mp.DatasheetUrls != null)
                        {
                            foreach (var url in mp.DatasheetUrls)
                            {
                                if (!string.IsNullOrWhiteSpace(url))
                                {
                                    refs.Add(new ReferenceViewModel("Datasheet", CompleteUrlIfNeeded(url)));
                                    // Returns at the first usable URL, so the fallback adds at
                                    // most one datasheet.
                                    return refs;
                                }
                            }
                        }
                    }
                }
            }

            return refs;
        }

        /// <summary>
        /// Makes a relative path absolute against the folder of the component's source file.
        /// Example: source "C:\Libs\Parts.SchLib" and url "docs\a.pdf" give "C:\Libs\docs\a.pdf".
        /// Anything with ':' (web URLs, drive paths), invalid path characters or a rooted path is
        /// returned unchanged.
        /// </summary>
        private string CompleteUrlIfNeeded(string url)
        {
            var completedUrl = url;
            if (!string.IsNullOrEmpty(completedUrl) &&
                component != null &&
                !string.IsNullOrEmpty(component.FullSourcePath) &&
                !completedUrl.Contains(':') &&
                !Path.GetInvalidPathChars().Any(c => completedUrl.Contains(c)) &&
                !Path.IsPathRooted(completedUrl))
                    completedUrl = component.FullSourcePath.Substring(0, component.FullSourcePath.LastIndexOf('\\') + 1) + completedUrl;

            return completedUrl;
        }

        private Task<string> GetReferenceUrl(string guid, string fileName)
        {
            return component.GetDataSheetPathAsync(guid, fileName);
        }

        /// <summary>
        /// Simulation library sources show a fixed local simulation image. Every other source loads
        /// the photo lazily from the summary part's image URL.
        /// </summary>
        private PhotoLoaderViewModel CreatePhotoLoaderViewModel()
        {
            if (this.ComponentSearchViewModel.CurrentCategoryContext?.SearchContextViewModel.SearchSource is ILocalLibrarySearchSource localLibrarySearchSource)
            {
                if (localLibrarySearchSource.IsSimulationLibrarySource)
            {
                return new PhotoLoaderViewModel(SimulationModelImageHelper.GetLocalSimComponentImage());
                }
            }

            return new PhotoLoaderViewModel(GetPhotoUri);
        }

        private async Task<Uri> GetPhotoUri()
        {
            var mp = await getManufacturerPartForSummaryAsync;
            return DatasheetUriHelper.ConvertToUri(mp?.ImageUrl);
        }

        /// <summary>
        /// Carries only the lifecycle status id of the summary part, or null when there is no part.
        /// </summary>
        private async Task<LifecycleStatusDto> GetLifecycleStatusAsync()
        {
            var mp = await getManufacturerPartForSummaryAsync;
            return mp is null ? null : new LifecycleStatusDto { Id = mp.LifecycleStatusId };
        }

        /// <summary>
        /// Returns the summary part's datasheet URLs, or null when the part or its list is missing.
        /// </summary>
        private async Task<IList<string>> GetDatasheets()
        {
            var mp = await getManufacturerPartForSummaryAsync;
            return mp?.DatasheetUrls;
        }

        /// <summary>
        /// Waits for the symbol preview, then takes the symbol at index 0 whatever part is
        /// selected; the part choice travels separately as the symbol part index.
        /// </summary>
        private async Task<SchPreview> GetSelectedSymbol()
        {
            await this.PreviewSource.Symbol.ShowAsync();
            ComponentModels componentModels = await this.getModelsAsync;
            componentModels.Symbols.TryGetValue(0, out SchPreview schPreview);
            return schPreview;
        }

        /// <summary>
        /// The first simulation model, or null when the component has none.
        /// </summary>
        private async Task<SimPreview> GetSimulation()
        {
            ComponentModels componentModels = await this.getModelsAsync;
            return componentModels.Simulations.FirstOrDefault();
        }

        private async Task<int> GetSymbolPartIndex()
        {
            await this.PreviewSource.Symbol.ShowAsync();
            return this.PreviewSource.Symbol.SelectedIndex;
        }

        /// <summary>
        /// Matches the selected footprint GUID against the loaded models; no match or no selection
        /// gives null.
        /// </summary>
        private async Task<PcbPreview> GetSelectedFootprint()
        {
            await this.PreviewSource.Footprints.ShowAsync();
            ComponentModels componentModels = await this.getModelsAsync;
            string selectedFootprintGuid = this.PreviewSource.Footprints.SelectedGuid;
            return componentModels.Footprints.FirstOrDefault(fp => fp.Guid == selectedFootprintGuid);
        }

        /// <summary>
        /// Loads the symbol, footprint and other-model previews concurrently, then reads the
        /// selections. Reading before these awaits would see unset choices.
        /// </summary>
        private async Task<(SchPreview symbolModel, int symbolPartIndex, PcbPreview footprintModel, SimPreview simulationModel)> GetSelectedModelsForPlacementAsync()
        {
            await Task.WhenAll(this.PreviewSource.Symbol.ShowAsync(), this.PreviewSource.Footprints.ShowAsync(), this.PreviewSource.OtherModels.LoadAsync());

            ComponentModels componentModels = await this.getModelsAsync;

            int symbolPartIndex = this.PreviewSource.Symbol.SelectedIndex;
            componentModels.Symbols.TryGetValue(0, out SchPreview schPreview);

            string selectedFootprintGuid = this.PreviewSource.Footprints.SelectedGuid;
            PcbPreview pcbPreview = componentModels.Footprints.FirstOrDefault(fp => fp.Guid == selectedFootprintGuid);

            SimPreview simPreview = componentModels.Simulations.FirstOrDefault();
            return (schPreview, symbolPartIndex, pcbPreview, simPreview);
        }

        /// <summary>
        /// The start time is taken before any await and passed to the component, so timing includes
        /// model loading. Errors are shown to the user and not rethrown, so the command does not
        /// fault.
        /// </summary>
        private async Task PlaceAsync(PlacementInvokeMethod? placementInvokeSource)
        {
            DateTime startTime = DateTime.Now;
            try
            {
                if (placementInvokeSource.HasValue)
                {
                    this.TrackPlacement(placementInvokeSource.Value);
                }

                this.TrackUiMode();

                var (schModel, symbolIndex, fpModel, simModel) = await GetSelectedModelsForPlacementAsync();
                await this.component.PlaceAsync(schModel, symbolIndex, fpModel, simModel, startTime);
            }
            catch (Exception ex)
            {
                this.ShowDragAndDropPlaceException(ex, "Place Component Error");
            }
        }

        /// <summary>
        /// Adapts the command's parameter-taking predicate; the invocation method plays no part in
        /// the decision.
        /// </summary>
        private bool CanPlace(PlacementInvokeMethod? method) => CanPlace();

        /// <summary>
        /// Placement is disabled in dialog mode, in replace, server models and simulation models
        /// panel modes, and when the component itself reports placement unavailable.
        /// </summary>
        private bool CanPlace()
        {
            return !ComponentSearchViewModel.DialogMode &&
                ComponentSearchViewModel.Mode != ComponentsPanelMode.Replace && 
                ComponentSearchViewModel.Mode != ComponentsPanelMode.ServerModelsSearch &&
                ComponentSearchViewModel.Mode != ComponentsPanelMode.SimModelsSearch &&
                component.IsPlacementAvailable ;
        }

        /// <summary>
        /// Same panel conditions as CanPlace, but tied to the component's own drag-and-drop
        /// availability.
        /// </summary>
        private bool CanDragAndDrop()
        {
            return !ComponentSearchViewModel.DialogMode &&
                ComponentSearchViewModel.Mode != ComponentsPanelMode.Replace && 
                ComponentSearchViewModel.Mode != ComponentsPanelMode.ServerModelsSearch &&
                ComponentSearchViewModel.Mode != ComponentsPanelMode.SimModelsSearch &&
                component.IsDragDropAvailable;
        }

        /// <summary>
        /// EnsureInitialized runs first because the getters use PreviewSource. Each getter's task
        /// starts when DragAndDropDetails is built, so preview loading runs while the drag begins.
        /// </summary>
        private async Task StartDragAndDropAsync()
        {
            try
            {
                DateTime startTime = DateTime.Now;
                this.TrackPlacement(PlacementInvokeMethod.DragDrop);
                this.TrackUiMode();
                EnsureInitialized();
                var dragAndDropParams = new DragAndDropDetails(this.GetSourceElement(), this.GetDragDropImage(), this.GetSelectedSymbol(), this.GetSymbolPartIndex(), GetSelectedFootprint(), this.GetSimulation());
                await component.DragAndDropAsync(dragAndDropParams, startTime);
            }
            catch (Exception ex)
            {
                ShowDragAndDropPlaceException(ex, "Drag And Drop Component Error");
            }
        }

        /// <summary>
        /// Standalone models pass the main window handle to the drag; every other source passes a
        /// zero handle.
        /// </summary>
        private IntPtr GetSourceElement()
        {
            if (this.SourceType == SearchSourceType.StandaloneModel)
            {
                return System.Windows.Application.Current.MainWindow.GetWindowHandle();
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Standalone simulation models drag with an invisible image and other standalone models
        /// with a visible one; every other source gets 0.
        /// </summary>
        private uint GetDragDropImage()
        {
            if (this.SourceType == SearchSourceType.StandaloneModel)
            {
                return this.serverModelKind == ModelKind.SimModel ?
                    BitMapDragDropHelper.CreateInvisibleDragImageHandler() : BitMapDragDropHelper.CreateDragImageHandler();
            }

            return 0;
        }

        /// <summary>
        /// Walks to the innermost exception and shows only its message. Example: an
        /// AggregateException wrapping an IOException shows the IOException's text.
        /// </summary>
        private void ShowDragAndDropPlaceException(Exception ex, string formCaption)
        {
            Exception topLevelEx = ex;
            while (topLevelEx.InnerException != null)
            {
                topLevelEx = topLevelEx.InnerException;
            }

            MessageBox.ShowError(topLevelEx.Message, formCaption);
        }

        private void NavigateDefaultDatasheet(string path)
        {
            // An empty path blocks until the summary part loads and falls back to its first
            // datasheet URL.
            var manufacturerPart = string.IsNullOrEmpty(path) ? this.getManufacturerPartForSummaryAsync.Value.Result : null;
            UriUtils.NavigateUrl(!string.IsNullOrEmpty(path) ? path : manufacturerPart.DatasheetUrls.FirstOrDefault());
        }

        /// <summary>
        /// A given path is always navigable. Otherwise this answers true only when the summary task
        /// has already finished with a non-null first datasheet URL; it never starts or waits for
        /// the fetch.
        /// </summary>
        private bool CanNavigateDefaultDatasheet(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                return true;
            }

            if (this.getManufacturerPartForSummaryAsync.IsValueCreated && getManufacturerPartForSummaryAsync.Value.IsCompleted)
            {
                var manufacturerPart = this.getManufacturerPartForSummaryAsync.Value.Result;
                return manufacturerPart?.DatasheetUrls?.FirstOrDefault() != null;
            }

            return false;
        }

        private void Clone()
        {
            CommandHelper.RunCommand(() => commandSender.CloneItemRevision(component.SourceGuid, component.ItemGuid, component.Guid), true);
        }

        /// <summary>
        /// Managed components edit the revision in the vault, local multipart and schematic
        /// components edit the library entry by path and name, and schematic library components
        /// edit the symbol directly. Other source types do nothing, matching CanEdit.
        /// </summary>
        private void Edit()
        {
            switch (SourceType)
            {
                case SearchSourceType.Managed:
                    CommandHelper.RunCommand(() => commandSender.EditRevision(component.SourceGuid, component.ItemGuid, component.Guid), true);
                    break;
                case SearchSourceType.LocalMultipartComponentLibrary:
                case SearchSourceType.SchComponent:
                    CommandHelper.RunCommand(() => commandSender.EditLibraryComponent(component.SourceGuid, component.SourcePath, component.Name), true);
                    break;
                case SearchSourceType.SchComponentLibrary:
                    component.EditSymbol();
                    break;
            }
        }

        private bool CanEdit()
        {
            switch (SourceType)
            {
                case SearchSourceType.Managed:
                case SearchSourceType.LocalMultipartComponentLibrary:
                case SearchSourceType.SchComponent:
                    return true;
                case SearchSourceType.SchComponentLibrary:
                    return component.CanEditSymbol;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Fails with an error message when the part search server cannot be initialized. Otherwise
        /// it sends the revision GUID and a copy of the displayed parameters to the part search
        /// editor and returns its result.
        /// </summary>
        private async Task<bool> CreateOrEditPclAsync()
        {
            if (!EDP.Utils.InitializePartSearchServer())
            {
                MessageBox.ShowError("Can't initialize Part Search", "Error");
                return false;
            }

            string vaultGuid = component.SourceGuid;
            string itemGuid = component.ItemGuid;
            // ConfigureAwait(true) keeps the continuation on the calling context; only the final
            // call uses false, after which the method just returns the result.
            string revisionGuid = (await component.GetRevisionForReplace().ConfigureAwait(true)).GUID;
            IDictionary<string, string> values = component.DisplayedParametersValuesByName.ToDictionary(x => x.Key, x => x.Value);
            bool result = await Melnotro.Edp.PartSearch.Interfaces.PartSearchEntry.Instance.CreateOrEditPclAsync(vaultGuid, itemGuid, revisionGuid, values).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// After a successful edit the sub-view-models are rebuilt and the details panel refreshed.
        /// The awaited call keeps the UI context, so both run on the calling thread.
        /// </summary>
        private async Task CreateOrEditPclCommandExecuteAsync()
        {
            if (!await CreateOrEditPclAsync().ConfigureAwait(true))
            {
                return;
            }

            UpdateViewModels();
            this.ComponentDetailsViewModel.UpdateDetails();
        }

        private bool CanCreateOrEditPcl()
        {
            return component.CanCreateOrEditPCL;
        }

        private void ShowItemHistory()
        {
            CommandHelper.RunCommand(() => commandSender.ShowItemHistory(component.SourceGuid, component.ItemGuid), true);
        }

        private bool CanShowItemHistory()
        {
            return component.IsManaged;
        }

        private void ShowInVaultExplorer()
        {
            CommandHelper.RunCommand(() => commandSender.ShowInVaultExplorer(component.SourceGuid, component.ItemGuid, component.Guid), true);
        }

        private void UpdateModelPreviews()
        {
            this.ComponentDetailsViewModel.UpdateModelPreviews();
        }

        /// <summary>
        /// Passes this view model to the shared manager both as the drag source and as the dragged
        /// data, along with the mouse event.
        /// </summary>
        private void StartDragDrop(MouseButtonEventArgs eventArgs)
        {
            dragAndDropManager.MouseLeftDownCommand.Execute(new CommandParameter(this, eventArgs, this));
        }

        /// <summary>
        /// Same name-and-GUID form as the debugger display.
        /// </summary>
        public override string ToString()
        {
            return this.component.Name + ":" + this.component.Guid;
        }

        /// <summary>
        /// GetFootprints, GetSymbols and GetOtherModels each read one list from the shared models
        /// fetch.
        /// </summary>
        private async Task<IList<PcbPreview>> GetFootprints()
        {
            var componentModels = await getModelsAsync;
            return componentModels.Footprints;
        }

        private async Task<IList<SchPreview>> GetSymbols()
        {
            var componentModels = await getModelsAsync;
            return componentModels.Symbols;
        }

        private async Task<IList<OtherModel>> GetOtherModels()
        {
            var componentModels = await getModelsAsync;
            return componentModels.Other;
        }

        /// <summary>
        /// References built from the component's own parameter links, plus any online vault links
        /// and datasheet fallback.
        /// </summary>
        private Task<IList<ReferenceViewModel>> GetPersonalReferences()
        {
            return GetReferences(component.ParametersLinks);
        }

        private bool IsManagedAndOffline()
        {
            return IsManagedOffline;
        }

        private bool IsManagedAndOfflineForModels()
        {
            return IsManagedOffline;
        }

        private bool IsManagedAndOfflineForReferences()
        {
            return IsManagedOffline;
        }
    }
}
