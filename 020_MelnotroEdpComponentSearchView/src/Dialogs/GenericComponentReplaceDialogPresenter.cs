/*
 * Presenters that show the shared component search control as a modal dialog in several modes:
 * replacing a generic, managed or library component, or a plain managed search.
 * SearchDialogPresenterBase drives every dialog: ShowModalCore binds the view model, calls the
 * subclass's DoSearch, shows the dialog and, on acceptance, builds a SearchDialogResult from the
 * component shown in the details panel. Each subclass sets the panel mode in its constructor and
 * subscribes to selection changes so that Accept is enabled only for a single suitable component.
 * Each ShowModal stores its target before calling ShowModalCore, because DoSearch reads it.
 * DoSearch runs only up to its first pending await before the dialog is shown, so the search
 * finishes while the dialog is open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Controls.Wpf.Documentation;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto.Dialogs;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Filters;
using Melnotro.Edp.ComponentSearch.View.Views;
using Melnotro.Edp.ComponentSearch.View.Views.FindSimilarComponents;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.Services;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.View.Dialogs
{
    /// <summary>
    /// Reopens a search for a generic component, restoring its category, keyword and applied
    /// parameter filters from a GenericComponentSearchInfo.
    /// </summary>
    public class GenericComponentReplaceDialogPresenter : SearchDialogPresenterBase
    {
        private readonly IEventManager eventManager;
        /// <summary>
        /// Assigned by ShowModal before ShowModalCore runs; DoSearch dereferences it without a null
        /// check.
        /// </summary>
        private GenericComponentSearchInfo searchInfo;

        public GenericComponentReplaceDialogPresenter(ComponentSearchControl control, ComponentSearchViewModel viewModel, IInternalOptions options, IEventManager eventManager)
            : base(control, viewModel)
        {
            // restricting Library search until it will be supported by server
            options.IsOnlyManagedSources = true;

            // Sets the panel mode and subscribes to selection changes, which drive CanAccept for
            // the whole life of this presenter.
            viewModel.Mode = ComponentsPanelMode.ReplaceGenericComponent;
            viewModel.SelectedComponentsChanged += ViewModel_SelectedComponentsChanged;
            this.eventManager = eventManager;
        }

        protected override HelpKey HelpKey => null;
        protected override string SettingsKeyFormat => null;
        protected override string DefaultDialogName => "Replace Generic Component";

        public SearchDialogResult ShowModal(GenericComponentSearchInfo searchInfo, bool returnRevision)
        {
            // Must be stored before ShowModalCore, which starts DoSearch, and DoSearch reads these
            // fields.
            this.searchInfo = searchInfo;
            return ShowModalCore(returnRevision);
        }

        /// <summary>
        /// Each step depends on the one before it: sources must exist before a category is picked,
        /// the category must be applied before its context is read, and facets must be loaded
        /// before filter values can be selected.
        /// </summary>
        protected override async void DoSearch()
        {
            var searchSourcesViewModel = ViewModel.SearchSourcesViewModel;
            await searchSourcesViewModel.RecreateSourcesAsync();

            // A non-empty ComponentType selects that category (or the first one if it is not
            // found); otherwise the first category is selected only if needed.
            if (!string.IsNullOrEmpty(searchInfo.ComponentType))
            {
                searchSourcesViewModel.CategoriesPanel.SelectCategoryByIdOrFirst(searchInfo.ComponentType);
            }
            else
            {
                searchSourcesViewModel.CategoriesPanel.SelectFirstIfNeeded();
            }

            // Waits until the CategorySelected event has been processed, so the context read next
            // belongs to the category just chosen.
            await this.eventManager.WaitForEventProcessingFinished("CategorySelected");

            var currentCategoryContext = searchSourcesViewModel.GetCurrentContext();
            var contextSearchViewModel = currentCategoryContext.SearchContextViewModel;

            // Clears any filter state left on this context so that only the saved filters are
            // applied below.
            contextSearchViewModel.ResetAllFilters();

            // A null keyword becomes an empty search text.
            var searchText = searchInfo.Keyword ?? string.Empty;
            await contextSearchViewModel.SearchAsync(searchText);
            await contextSearchViewModel.UpdateFacetsIfNeeded(true);

            // Runs last because it walks the filter groups that UpdateFacetsIfNeeded has just
            // loaded.
            SelectValuesByText(currentCategoryContext.ParameterFilters, searchInfo.AppliedFilters);
        }

        /// <summary>
        /// Copies into remaining only the entries that have at least one non-empty value, each into
        /// its own HashSet so that removing matches never changes the caller's sets. For each
        /// filter group found by Hrid or Name, every value that matches a remaining text is
        /// selected and that text is removed. Once a set is empty its key is dropped, so a later
        /// group with the same key cannot match it again. Example: {"Package": {"0402","0603"}}
        /// against a Package group holding 0402, 0603 and 0805 selects the first two and removes
        /// the key.
        /// </summary>
        private static void SelectValuesByText(ParameterFiltersViewModel parameterFilters, IDictionary<string, ISet<string>> namesAndValuesText)
        {
            var remaining = new Dictionary<string, ISet<string>>();
            foreach (var pair in namesAndValuesText.Where(t => t.Value.Any(v => !string.IsNullOrEmpty(v))))
            {
                remaining[pair.Key] = new HashSet<string>(pair.Value);
            }

            foreach (var parameterFilterGroup in parameterFilters.Groups)
            {
                if (!TryGetValueForFilterGroup(remaining, parameterFilterGroup, out var paramFilterValues, out var paramFilterName))
                {
                    continue;
                }

                foreach (var filterValue in parameterFilterGroup.Values)
                {
                    if (!TryGetMatchingValue(filterValue, paramFilterValues, parameterFilterGroup.Group.ValueDescriptor, out var value))
                    {
                        continue;
                    }

                    filterValue.IsSelected = true;
                    // Removing the consumed text stops it from selecting a second value in this
                    // group.
                    paramFilterValues.Remove(value);
                }

                // A key whose set still holds unmatched texts stays in remaining, so a later group
                // with the same key can use them.
                if (!paramFilterValues.Any())
                {
                    remaining.Remove(paramFilterName);
                }
            }
        }

        /// <summary>
        /// Tries the texts in enumeration order with Matches (display text or dimensional value)
        /// and returns the first hit. Only if none match does it fall back to a plain numeric
        /// comparison. On false, value is an empty string.
        /// </summary>
        private static bool TryGetMatchingValue(ParameterFilterValueViewModel parameterFilterGroup, ISet<string> values, ValueDescriptor descriptor, out string value)
        {
            value = string.Empty;
            foreach (var val in values)
            {
                if (Matches(parameterFilterGroup, val, descriptor))
                {
                    value = val;
                    return true;
                }
            }

            if (ParameterFilterDigitalValueMatches(parameterFilterGroup, values, out value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// First tries an invariant-culture text comparison with DisplayValue. Otherwise, if the
        /// filter value has a number and the descriptor has a unit id, it builds a DimValue from
        /// both and parses the text, using the descriptor's dimension when there is one and a
        /// generic parse when that is absent or fails. The two match only when CompareTo returns 0.
        /// Without a unit, or when the text does not parse, the result is false.
        /// </summary>
        private static bool Matches(ParameterFilterValueViewModel parameterFilterGroup, string value, ValueDescriptor descriptor)
        {
            if (string.Equals(parameterFilterGroup.DisplayValue, value, System.StringComparison.InvariantCulture))
            {
                return true;
            }

            if (parameterFilterGroup.DigitalValue != null)
            {
                var groupUnit = descriptor.Unit?.Id;
                if (groupUnit != null)
                {
                    var parameterFilterDimValue = new Data.Dimensional.DimValue(parameterFilterGroup.DigitalValue.Value, groupUnit.Value);
                    if ((descriptor.Dimension.HasValue && Data.Dimensional.DimValue.TryParse(value, descriptor.Dimension.Value, out var valueDimValue))
                        || Data.Dimensional.DimValue.TryParse(value, out valueDimValue))
                    {
                        var compareValues = parameterFilterDimValue.CompareTo(valueDimValue);
                        return compareValues == 0;
                    }
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Returns false for null input or when there is no digital value. Otherwise it parses each
        /// text as a double and reports the first one equal to DigitalValue.
        /// </summary>
        private static bool ParameterFilterDigitalValueMatches(ParameterFilterValueViewModel parameterFilterGroup, ISet<string> values, out string value)
        {
            value = string.Empty;

            if (values == null || parameterFilterGroup == null || parameterFilterGroup.DigitalValue == null)
            {
                return false;
            }

            foreach (var str in values)
            {
                if (DoubleEquals(parameterFilterGroup.DigitalValue.Value, str))
                {
                    value = str;
                    return true;
                }
            }

            return false;

            // Uses double.TryParse with the current culture and exact Equals with no tolerance, so
            // for example "0.50" equals 0.5 where '.' is the decimal separator, while text that
            // does not parse never matches.
            bool DoubleEquals(double f, string str)
            {
                return double.TryParse(str, out var s) && f.Equals(s);
            }
        }

        /// <summary>
        /// The group's Hrid is tried first and its Name only when Hrid is null or absent from
        /// remaining. name reports the key that was used so the caller removes the right entry;
        /// when neither key is present, name is still the group's Name and false is returned.
        /// </summary>
        private static bool TryGetValueForFilterGroup(IDictionary<string, ISet<string>> remaining, ParameterFilterGroupViewModel parameterFilterGroup, out ISet<string> values, out string name)
        {
            if (parameterFilterGroup.Group.Hrid != null
                && remaining.TryGetValue(parameterFilterGroup.Group.Hrid, out values))
            {
                name = parameterFilterGroup.Group.Hrid;
                return true;
            }

            name = parameterFilterGroup.Name;
            return remaining.TryGetValue(parameterFilterGroup.Name, out values);
        }

        /// <summary>
        /// A null sequence gives a null count, which is not equal to 1, so Accept stays disabled;
        /// only a single selection enables it.
        /// </summary>
        private void ViewModel_SelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents)
        {
            var selectedComponentsCount = selectedComponents?.Count();
            DialogModel.CanAccept = selectedComponentsCount == 1;
        }
    }

    /// <summary>
    /// Shows the find-similar dialog bound to the given view model; a null DialogResult counts as
    /// false.
    /// </summary>
    internal static class FindSimilarDialogPresenter
    {
        public static bool Show(object viewModel)
        {
            var view = new FindSimilarComponentsDialog();
            view.DataContext = viewModel;
            return view.ShowDialog().GetValueOrDefault();
        }
    }

    /// <summary>
    /// Replaces a managed component: loads the revision being replaced, shows it as the origin and
    /// opens its category.
    /// </summary>
    public class ManagedReplaceDialogPresenter : SearchDialogPresenterBase
    {
        private static readonly string HelpViewName = "ManagedReplaceDialog";

        private readonly IInternalOptions options;

        /// <summary>
        /// Assigned by ShowModal; read both by DoSearch and by the selection handler.
        /// </summary>
        private ManagedComponentId component;

        public ManagedReplaceDialogPresenter(ComponentSearchControl control, ComponentSearchViewModel viewModel, IInternalOptions options)
            : base(control, viewModel)
        {
            this.options = options;

            viewModel.Mode = ComponentsPanelMode.Replace;

            // A direct accept request from the panel closes the dialog through the base class's
            // OnDialogAcceptRequested.
            viewModel.DialogAcceptRequested += OnDialogAcceptRequested;
            viewModel.SelectedComponentsChanged += ViewModel_SelectedComponentsChanged;

            // Built once here, because HelpKey is a getter-only property.
            HelpKey = new HelpKey(viewModel.HelpServerName, HelpViewName, null);
        }

        protected override string SettingsKeyFormat => DialogSettingsConstants.ReplcaDialogSettingKeyFormat;
        protected override HelpKey HelpKey { get; }
        protected override string DefaultDialogName => "Replace Component";

        /// <summary>
        /// Accept requires exactly one selected component whose Guid differs, ignoring case, from
        /// the revision being replaced, so picking the same revision again is refused.
        /// </summary>
        private void ViewModel_SelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents)
        {
            var components = selectedComponents?.ToList();
            if (components == null || components.Count != 1)
            {
                DialogModel.CanAccept = false;
                return;
            }

            var selectedComponent = components.Single();
            DialogModel.CanAccept = !string.Equals(selectedComponent.Guid, component.RevisionGuid, System.StringComparison.OrdinalIgnoreCase);
        }

        public SearchDialogResult ShowModal(ManagedComponentId component, bool returnRevision = true, bool showOnlyManagedSources = false)
        {
            this.component = component;
            // Set on every call, since this constructor, unlike the others, does not fix the
            // source restriction.
            options.IsOnlyManagedSources = showOnlyManagedSources;

            return ShowModalCore(returnRevision);
        }

        /// <summary>
        /// If the component's vault has a source context, the revision is fetched, set as the
        /// replacement origin and its category selected; if the revision is not found, the first
        /// root category is used. A missing vault puts an error on the current context instead.
        /// </summary>
        protected override async void DoSearch()
        {
            ViewModel.SearchBoxViewModel.SearchKeywordFilter.FocusOnSearchText();

            var searchSourcesViewModel = ViewModel.SearchSourcesViewModel;
            // ConfigureAwait(true) resumes on the captured context, which the view model updates
            // that follow rely on.
            await searchSourcesViewModel.RecreateSourcesAsync().ConfigureAwait(true);

            var sourceContext = searchSourcesViewModel.GetCategoryContextBySourceGuid(component.VaultGuid);
            if (sourceContext != null)
            {
                var contextSearchViewModel = sourceContext.SearchContextViewModel;
                try
                {
                    var revision = await GetComponentRevisionAsync(sourceContext.SearchSource, component.RevisionGuid);

                    if (revision != null)
                    {
                        var viewModel = contextSearchViewModel.ComponentViewModelFactory.Create(revision);
                        DialogModel.Title = $"Replace {revision.Name}";
                        ViewModel.ReplacementOriginComponent = viewModel;
                        searchSourcesViewModel.CategoriesPanel.SelectCategoryByIdOrFirst(viewModel.CategoryId);
                    }
                    else
                    {
                        searchSourcesViewModel.CategoriesPanel.SelectFirstRootCategory();
                    }
                }
                catch (System.Threading.Tasks.TaskCanceledException)
                {
                    contextSearchViewModel.ErrorMessage = string.Empty;
                }
                catch (System.Exception e)
                {
                    contextSearchViewModel.ErrorMessage = Search.Common.View.Utils.ErrorExtensions.GetErrorMessage(e);
                }
                finally
                {
                    // Clears the loading flag whatever the outcome of the fetch.
                    contextSearchViewModel.IsLoading = false;
                }
            }
            else
            {
                var sc = searchSourcesViewModel.GetCurrentSourceContext();
                if (sc != null)
                {
                    sc.SearchContextViewModel.ErrorMessage = "Target component is at server which you are not logged in";
                }

                searchSourcesViewModel.CategoriesPanel.SelectFirstRootCategory();
            }
        }

        /// <summary>
        /// Two awaits are needed: SearchRevisionAsync returns a result set, and GetPageAsync then
        /// loads its first page without cancellation. Returns null when the page is empty.
        /// </summary>
        private async Task<IComponentInfo> GetComponentRevisionAsync(Interfaces.SearchSources.ISearchSource source, string revisionGuid)
        {
            var searchRequest = new RevisionSearchRequest(revisionGuid);
            var page = await (await source.SearchRevisionAsync(searchRequest)).GetPageAsync(System.Threading.CancellationToken.None);
            return page.Items.FirstOrDefault();
        }
    }

    /// <summary>
    /// A plain search over managed sources with no target component; the dialog keeps the base
    /// title "Component Search" and stores no settings.
    /// </summary>
    public class ManagedSearchDialogPresenter : SearchDialogPresenterBase
    {
        public ManagedSearchDialogPresenter(ComponentSearchControl control, ComponentSearchViewModel viewModel, IInternalOptions options)
            : base(control, viewModel)
        {
            // restricting Library search until it will be supported by server
            options.IsOnlyManagedSources = true;

            viewModel.Mode = ComponentsPanelMode.ManagedSearch;

            viewModel.SelectedComponentsChanged += ViewModel_SelectedComponentsChanged;
        }

        protected override HelpKey HelpKey => null;
        protected override string SettingsKeyFormat => null;

        private void ViewModel_SelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents)
        {
            var selectedComponentsCount = selectedComponents?.Count();
            DialogModel.CanAccept = selectedComponentsCount == 1;
        }

        public SearchDialogResult ShowModal()
        {
            // returnRevision is false, so an accepted managed component is returned without its
            // revision.
            return ShowModalCore(false);
        }

        protected override async void DoSearch()
        {
            await ViewModel.SearchSourcesViewModel.RecreateSourcesAsync();
            ViewModel.SearchSourcesViewModel.CategoriesPanel.SelectFirstRootCategory();
            // Starts a search only if a source context is current after selecting the first root
            // category.
            ViewModel.SearchSourcesViewModel.GetCurrentSourceContext()?.SearchContextViewModel.StartSearchCommand.Execute(null);
        }
    }

    /// <summary>
    /// Replaces a library (unmanaged) component identified by library guid, path and design item
    /// id.
    /// </summary>
    public class LibraryReplaceDialogPresenter : SearchDialogPresenterBase
    {
        private static readonly string HelpViewName = "LibraryReplaceDialog";

        private LibraryComponentId component;

        public LibraryReplaceDialogPresenter(ComponentSearchControl control, ComponentSearchViewModel viewModel, IInternalOptions options)
            : base(control, viewModel)
        {
            // Set explicitly because the other presenters set this option to true; library sources
            // must be visible here.
            options.IsOnlyManagedSources = false;

            viewModel.Mode = ComponentsPanelMode.Replace;

            viewModel.DialogAcceptRequested += OnDialogAcceptRequested;
            viewModel.SelectedComponentsChanged += ViewModel_SelectedComponentsChanged;

            HelpKey = new HelpKey(viewModel.HelpServerName, HelpViewName, null);
        }

        protected override string SettingsKeyFormat => DialogSettingsConstants.ReplcaDialogSettingKeyFormat;
        protected override HelpKey HelpKey { get; }
        protected override string DefaultDialogName => "Replace Component";

        /// <summary>
        /// Refuses a selection that is the component being replaced: same source guid (ignoring
        /// case) and same name (case-sensitive). Example: LibraryGuid "ABC" with DesignItemId "R1"
        /// rejects a component with SourceGuid "abc" and Name "R1" but accepts one named "R2".
        /// </summary>
        private void ViewModel_SelectedComponentsChanged(IEnumerable<ComponentViewModel> selectedComponents)
        {
            var components = selectedComponents?.ToList();
            if (components == null || components.Count != 1)
            {
                DialogModel.CanAccept = false;
                return;
            }

            var selectedComponent = components.Single();
            DialogModel.CanAccept = !(
                string.Equals(selectedComponent.SourceGuid, component.LibraryGuid, System.StringComparison.OrdinalIgnoreCase)
                && string.Equals(selectedComponent.Name, component.DesignItemId));
        }

        /// <summary>
        /// The title can be set here, before searching, because the design item id is already known
        /// without a server request.
        /// </summary>
        public SearchDialogResult ShowModal(LibraryComponentId component, bool returnRevision = true)
        {
            if (component == null)
            {
                throw new System.ArgumentNullException(nameof(component));
            }
            this.component = component;
            DialogModel.Title = $"Replace {component.DesignItemId}";
            return ShowModalCore(returnRevision);
        }

        /// <summary>
        /// Times source creation, category selection and the origin search with a performance
        /// tracker; loading the remaining sources runs afterwards and is not included in that time.
        /// </summary>
        protected override async void DoSearch()
        {
            var stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();
            using (var tracker = new Utils.PerformanceTracker(Dxp.Classes.PerformanceAnalytics.GetPerformanceScope(), "CS.UnmanagedReplace"))
            {
                var searchSourcesViewModel = ViewModel.SearchSourcesViewModel;
                // Creates the sources synchronously, so a category can be selected at once without
                // awaiting.
                searchSourcesViewModel.CreateSourcesForUnmanagedReplace();
                searchSourcesViewModel.CategoriesPanel.SelectCategoryByIdOrFirst(component.LibraryGuid);
                ViewModel.SearchBoxViewModel.SearchKeywordFilter.FocusOnSearchText();

                var context = searchSourcesViewModel.GetCurrentSourceContext();

                if (context != null)
                {
                    try
                    {
                        // Passes a selector that picks the found item with the same name (ordinal)
                        // and a source path equal to LibraryPath, ignoring case.
                        await context.SearchContextViewModel.SearchForUnmanagedReplaceAsync(
                            foundItems => foundItems.FirstOrDefault(comp =>
                                string.Equals(comp.Name, component.DesignItemId) &&
                                string.Equals(comp.Component.FullSourcePath, component.LibraryPath, System.StringComparison.OrdinalIgnoreCase)));
                    }
                    catch (System.Exception e)
                    {
                        context.SearchContextViewModel.ErrorMessage = Search.Common.View.Utils.ErrorExtensions.GetErrorMessage(e);
                    }

                }
                
                // Stops inside the using block so the measured time is reported before the tracker
                // is disposed.
                stopWatch.Stop();
                tracker.Track((int)stopWatch.ElapsedMilliseconds);
            }

            // Load sources asynchronously 
            await ViewModel.SearchSourcesViewModel.LoadNotExistingSourceContexts().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Shared dialog logic: owns the control and view model, lazily builds the dialog model, turns
    /// the accepted selection into a result, and releases filter views on close.
    /// </summary>
    public abstract class SearchDialogPresenterBase : ViewModelBase
    {
        /// <summary>
        /// Resolved from a new ViewContainer; used only to compose the registry path for dialog
        /// settings.
        /// </summary>
        private readonly IComponentSearchOptionsManager optionsManager;
        private SearchDialogModel dialogModel;

        protected SearchDialogPresenterBase(ComponentSearchControl control, ComponentSearchViewModel viewModel)
        {
            var container = new ViewContainer();

            optionsManager = container.Resolve<IComponentSearchOptionsManager>();

            Control = control;

            ViewModel = viewModel;
            // Switches the shared view model into dialog mode for every presenter.
            ViewModel.DialogMode = true;
        }

        /// <summary>
        /// Position of the component shown in the details panel within the current found
        /// components; null when nothing is shown or there is no current category context.
        /// </summary>
        public int? SelectedComponentIndex
        {
            get
            {
                var selComponent = GetSelectedComponent();
                if (selComponent != null)
                {
                    return ViewModel.CurrentCategoryContext?.SearchContextViewModel.SearchResultViewModel.FoundComponents.IndexOf(selComponent);
                }
                return null;
            }
        }

        protected ComponentSearchControl Control { get; }
        protected ComponentSearchViewModel ViewModel { get; }

        /// <summary>
        /// Created on first use, from the SettingsKeyFormat, HelpKey and DefaultDialogName that the
        /// subclass returns at that moment.
        /// </summary>
        protected SearchDialogModel DialogModel => dialogModel ?? (dialogModel = CreateDialogModel());

        protected abstract HelpKey HelpKey { get; }

        protected abstract string SettingsKeyFormat { get; }
        protected virtual string DefaultDialogName => "Component Search";

        protected ComponentViewModel GetSelectedComponent()
        {
            return ViewModel.CurrentCategoryContext?.SearchContextViewModel.ComponentDetailsViewModel.CurrentComponent;
        }

        /// <summary>
        /// The performance tracker is created before DoSearch so that the measured opening time
        /// includes starting the search. Settings are saved whenever the dialog itself reports
        /// success, even if SetDialogResult then marks the result unsuccessful. OnClosing runs for
        /// both outcomes.
        /// </summary>
        protected SearchDialogResult ShowModalCore(bool returnRevision)
        {
            Control.DataContext = ViewModel;

            var performanceTracker = new Utils.PerformanceTracker(Dxp.Classes.PerformanceAnalytics.GetPerformanceScope(), "SCH.ReplaceDialog.Open");

            DoSearch();

            var isSuccess = DialogContentPresenter.Show(Control, DialogModel, performanceTracker);
            var result = new SearchDialogResult { IsSuccess = isSuccess };

            if (isSuccess)
            {
                SetDialogResult(returnRevision, result);

                ViewModel.SaveSettings();
                ViewModel.RaiseSettingsSavedEvent();
            }

            OnClosing();

            return result;
        }

        private SearchDialogModel CreateDialogModel()
        {
            // An empty or null SettingsKeyFormat gives an empty registry key; otherwise the
            // options manager composes the path.
            var registryKey = string.IsNullOrEmpty(SettingsKeyFormat) ? string.Empty : optionsManager.ComposeRegistryPathForKey(SettingsKeyFormat);
            return dialogModel = new SearchDialogModel(registryKey, HelpKey, DefaultDialogName);
        }

        /// <summary>
        /// With no component in the details panel the result becomes unsuccessful. Otherwise
        /// exactly one identifier is filled: the managed id with or without revision as
        /// returnRevision asks, or the library id. IsManagedWithRevision mirrors returnRevision
        /// even for library components.
        /// </summary>
        protected virtual void SetDialogResult(bool returnRevision, SearchDialogResult dialogResult)
        {
            var selectedComponent = GetSelectedComponent();

            // no selected components
            if (selectedComponent == null)
            {
                dialogResult.IsSuccess = false;
                return;
            }

            dialogResult.IsManaged = selectedComponent.IsManaged;
            dialogResult.IsManagedWithRevision = returnRevision;
            if (selectedComponent.IsManaged)
            {
                if (returnRevision)
                {
                    dialogResult.ManagedComponentWithRevision = selectedComponent.GetManagedIdWithRevision();
                }
                else
                {
                    dialogResult.ManagedComponent = selectedComponent.GetManagedId();
                }
            }
            else
            {
                dialogResult.LibraryComponent = selectedComponent.GetUnmanagedId();
            }
        }

        protected virtual void OnClosing()
        {
            // Disposes the filter views registered under this view model's id when the dialog
            // closes.
            ParameterFiltersModelsFactory.DisposeFiltersView(ViewModel.ComponentSearchViewModelId);
        }

        protected void OnDialogAcceptRequested()
        {
            DialogModel.Accept();
        }

        /// <summary>
        /// Overrides are async void, so ShowModalCore cannot await them; control returns to it at
        /// the first await that does not complete at once.
        /// </summary>
        protected abstract void DoSearch();

    }
}
