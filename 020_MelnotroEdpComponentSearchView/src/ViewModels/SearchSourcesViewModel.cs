/*
 * Builds the root categories of a categories panel from the search sources a provider returns, and
 * keeps one context view model per source, keyed by id. Each public entry point first picks the
 * applicable sources (filtered by the PCB-library setting, by model kind, or by simulation-model
 * mode), then sets the panel's root nodes and HasSources, then creates contexts for panel
 * categories that have a matching source. Contexts are resolved in a child Autofac scope that
 * carries the source and its category. Contexts of remote sources made in a pass are preloaded and
 * then loaded in parallel, except in the unmanaged-replace and simulation-model paths, which only
 * create them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Autofac;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    [DebuggerDisplay("SelectedCategory:{CategoriesPanel.CategoriesCollection.SelectedFilterValue.BreadcrumpText}")]
    public sealed class SearchSourcesViewModel : NotifyPropertyChangedBase
    {
        private readonly IComponentSearchOptionsManager optionsManager;
        private readonly ISearchSourcesProvider searchSourcesProvider;
        private readonly ILifetimeScope mainScope;

        /// <summary>
        /// The last filtered source list; null until the first GetApplicableSources call, so that
        /// first call always reports a change.
        /// </summary>
        private List<ISearchSource> applicableSearchSourcesCache;
        /// <summary>
        /// Null means no simulation-model filtering; only CreateSourcesForSimModelsSearch sets it,
        /// and no method here clears it.
        /// </summary>
        private bool? isGenericSimModelsSearch;
        private bool hasSources;
        
        public CategoriesPanelViewModel CategoriesPanel { get; }

        private readonly IComparer<CategoryValue> rootCategoryComparer = new RootCategoryValueComparer();
        /// <summary>
        /// Filled with each category's UniqueServerId in the normal pass, but with source.UniqueId
        /// by AddSourceContext.
        /// </summary>
        private readonly Dictionary<string, RootCategoryContextViewModel> sourceContextsById = new Dictionary<string, RootCategoryContextViewModel>();
        /// <summary>
        /// Holds only the contexts of remote sources created in the latest pass; these are the ones
        /// preloaded and loaded.
        /// </summary>
        private List<RootCategoryContextViewModel> notExistingManagedSources = new List<RootCategoryContextViewModel>();

        public SearchSourcesViewModel(
            CategoriesPanelViewModel categoriesPanel,
            IComponentSearchOptionsManager optionsManager,
            ISearchSourcesProvider searchSourcesProvider,
            ILifetimeScope mainScope)
        {
            CategoriesPanel = categoriesPanel;
            this.optionsManager = optionsManager;
            this.mainScope = mainScope;
            this.searchSourcesProvider = searchSourcesProvider;
        }

        public bool HasSources
        {
            get { return hasSources; }
            set { Set(ref hasSources, value); }
        }
        
        /// <summary>
        /// The child scope registers this source and category so that both T and the root context
        /// resolved from it receive them; the T instance is handed to the root context as the named
        /// parameter "contextSearchViewModel".
        /// </summary>
        private RootCategoryContextViewModel CreateSourceContext<T>(ISearchSource searchSource,
            CategoryViewModel sourceCategory)
        {
            var lifetimeScope = mainScope.BeginLifetimeScope(builder =>
            {
                builder.RegisterInstance(searchSource).As<ISearchSource>();
                builder.RegisterInstance(sourceCategory);
            });

            var searchViewModel = lifetimeScope.Resolve<T>();
            return lifetimeScope.Resolve<RootCategoryContextViewModel>(new NamedParameter("contextSearchViewModel", searchViewModel));
        }

        private void UnsubscribeExistingContexts()
        {
            foreach (var ctx in sourceContextsById.Values)
            {
                ctx.UnregisterEvents();
            }
        }

        private Task CreateSourceContexts()
        {
            // Existing contexts drop their event subscriptions before the dictionary is cleared,
            // so every category gets a brand new context.
            UnsubscribeExistingContexts();
            sourceContextsById.Clear();

            return CreateAndLoadNotExistingSourceContexts();
        }

        private void CreateSourceContextsForUnmanagedReplace()
        {
            UnsubscribeExistingContexts();
            sourceContextsById.Clear();

            CreateNotExistingContextsWithoutLoading();
        }

        private Task CreateAndLoadNotExistingSourceContexts()
        {
            CreateNotExistingContextsWithoutLoading();
            return LoadNotExistingSourceContexts();
        }

        /// <summary>
        /// Preload runs synchronously on each remote context first, then all loads start together;
        /// the returned task completes when every load has finished. With no remote contexts it
        /// returns an already completed task.
        /// </summary>
        public Task LoadNotExistingSourceContexts()
        {
            if (notExistingManagedSources != null && notExistingManagedSources.Any())
            {
                notExistingManagedSources.ForEach(c => c.Preload());

                return Task.WhenAll(notExistingManagedSources.Select(c => c.LoadCategoriesAndFiltersAsync()).ToArray());
            }

            return Task.FromResult(false);
        }

        private void CreateNotExistingContextsWithoutLoading()
        {
            // Replaced on each pass, so it holds only the contexts made in this pass; with three
            // new contexts of which two are remote, it holds those two.
            notExistingManagedSources = new List<RootCategoryContextViewModel>();
            foreach (var existingSource in CategoriesPanel.CategoriesCollection.Values)
            {
                var sourceId = existingSource.UniqueServerId;
                // Categories that already have a context keep it, which is what lets UpdateSources
                // build contexts only for newly added categories.
                if (sourceContextsById.ContainsKey(sourceId))
                {
                    continue;
                }

                // The return value is ignored; a category whose id the provider does not know is
                // skipped by the null check below.
                searchSourcesProvider.TryGetSource(sourceId, out var searchSource);
                if (searchSource == null)
                {
                    continue;
                }

                sourceContextsById[sourceId] = CreateSourceContext<SearchContextViewModel>(searchSource, existingSource);
                if (searchSource.Type == SearchSourceType.Remote)
                {
                    notExistingManagedSources.Add(sourceContextsById[sourceId]);
                }
            }
        }

        private void InitCategoriesPanelSourcesNodes(IEnumerable<ISearchSource> searchSources)
        {
            var categories = RootCategoriesFactory.Create(searchSources);

            // Init replaces the panel's root categories, while Update below merges into them; both
            // sort with RootCategoryValueComparer.
            CategoriesPanel.SetRootCategories(categories.OrderBy(c => c, rootCategoryComparer));
        }

        private void UpdateCategoriesPanelSourcesNodes(IEnumerable<ISearchSource> searchSources)
        {
            var categories = RootCategoriesFactory.Create(new List<ISearchSource>(searchSources));

            CategoriesPanel.UpdateRootCategories(categories.OrderBy(c => c, rootCategoryComparer));
        }

        public void ResetSourcesCache(bool refreshData)
        {
            searchSourcesProvider.ResetAllSources(refreshData);
        }

        public void ResetLocalLibrarySourcesCache()
        {
            searchSourcesProvider.ResetClientSources();
        }

        private bool IsPcbLibsAndModelsShowingAllowed()
        {
            return optionsManager.LoadLibrariesSettings().ShowPcbLibsAndModels;
        }

        private IReadOnlyCollection<ISearchSource> GetApplicableSources()
        {
            bool tmp;
            return GetApplicableSources(out tmp);
        }

        private IReadOnlyCollection<ISearchSource> GetApplicableSources(out bool sourcesChanged)
        {
            var currentRawSearchSources = searchSourcesProvider.GetSearchSources();

            // The options are read again on every call, so a changed ShowPcbLibsAndModels setting
            // takes effect the next time sources are fetched.
            IEnumerable<ISearchSource> filteredSearchSources = IsPcbLibsAndModelsShowingAllowed()
                ? currentRawSearchSources
                : currentRawSearchSources
                    .Where(x => x.Type != SearchSourceType.PcbLibrary &&
                                x.Type != SearchSourceType.SignalIntegrityModel);
            var newSearchSources = filteredSearchSources.ToList();

            // The comparison matches UniqueIds in order: a cache of [A, B] against a new list of
            // [B, A] counts as changed.
            sourcesChanged = applicableSearchSourcesCache == null || !newSearchSources.SequenceEqual(applicableSearchSourcesCache, SearchSourceEqualityComparer.Default);

            if (sourcesChanged)
            {
                // The cache stores the list before the simulation-model filter below, so
                // sourcesChanged ignores that filter.
                applicableSearchSourcesCache = newSearchSources;
            }

            if (isGenericSimModelsSearch.HasValue)
            {
                return newSearchSources.Where(s => IsSearchSourceApplicableForSimModelsSearch(s, isGenericSimModelsSearch.Value)).ToList();
            }

            return newSearchSources;
        }

        /// <summary>
        /// Bypasses the PCB-library setting and the cache, keeping only server model sources of the
        /// requested kind.
        /// </summary>
        private IEnumerable<ISearchSource> GetApplicableSourcesForModelsSearch(ModelKind modelKind)
        {
            return searchSourcesProvider.GetSearchSources()
                .Where(s => s is IServerModelsSearchSource searchSource && 
                            searchSource.Kind == modelKind);
        }

        /// <summary>
        /// Only local library sources qualify: in generic mode those whose name contains the fixed
        /// marker text, otherwise the rest. The match is case-sensitive.
        /// </summary>
        private bool IsSearchSourceApplicableForSimModelsSearch(ISearchSource searchSource, bool searchInGenericSimModels)
        {
            if (searchSource is ILocalLibrarySearchSource)
            {
                return searchInGenericSimModels 
                    ? searchSource.Name.Contains("Simulation Generic Components") 
                    : !searchSource.Name.Contains("Simulation Generic Components");
            }

            return false;
        }
        
        /// <summary>
        /// The selected root is read before the panel changes so it can be selected again
        /// afterwards. Nodes are merged only when the source list changed, while contexts are still
        /// created for any category lacking one. The load task is not awaited, so selection happens
        /// while remote contexts may still be loading.
        /// </summary>
        public void UpdateSources()
        {
            var selectedRoot = CategoriesPanel.GetSelectedRoot();

            var applicableSearchSources = GetApplicableSources(out var sourcesChanged)
                .ToList();
            if (sourcesChanged)
            {
                UpdateCategoriesPanelSourcesNodes(applicableSearchSources);
            }
            CreateAndLoadNotExistingSourceContexts();

            CategoriesPanel.SelectExistingOrFirstIfNeeded(selectedRoot);
            HasSources = applicableSearchSources.Any();
        }

        public async Task RefreshAsync(bool refreshData)
        {
            // ConfigureAwait(true) resumes on the captured context, so the panel selection below
            // runs where the call started.
            await RecreateSourcesAsync(refreshData)
                .ConfigureAwait(true);

            CategoriesPanel.SelectFirstRootCategory();
        }

        /// <summary>
        /// The panel and HasSources are set before contexts exist; the first root is selected only
        /// after all remote contexts have loaded.
        /// </summary>
        public async void CreateSourcesForModelsSearch(ModelKind modelKind)
        {
            var applicableSearchSources = GetApplicableSourcesForModelsSearch(modelKind)
                .ToList();

            InitCategoriesPanelSourcesNodes(applicableSearchSources);
            HasSources = applicableSearchSources.Any();

            await CreateSourceContexts();

            CategoriesPanel.SelectFirstRootCategory();
        }

        public Task RecreateSourcesAsync(bool isRefresh = false)
        {
            // The source list is fetched before the provider refresh calls below, so those calls
            // do not change which sources are used here.
            var applicableSearchSources = GetApplicableSources()
                                            .ToList();
            if (isRefresh)
            {
                searchSourcesProvider.RetrieveLifeCycleStates();
                searchSourcesProvider.RefreshGenericServiceInfo();
            }

            InitCategoriesPanelSourcesNodes(applicableSearchSources);
            HasSources = applicableSearchSources.Any();

            return CreateSourceContexts();
        }

        /// <summary>
        /// Sets up sources like RecreateSourcesAsync, but creates contexts without preloading or
        /// loading any of them.
        /// </summary>
        public void CreateSourcesForUnmanagedReplace()
        {
            var applicableSearchSources = GetApplicableSources()
                                            .ToList();

            InitCategoriesPanelSourcesNodes(applicableSearchSources);
            HasSources = applicableSearchSources.Any();

            CreateSourceContextsForUnmanagedReplace();
        }

        public void CreateSourcesForSimModelsSearch(bool searchInGenericSimModels)
        {
            // Must be set before GetApplicableSources runs so that its simulation-model filter
            // applies; the value then stays for later calls.
            isGenericSimModelsSearch = searchInGenericSimModels;

            var applicableSearchSources = GetApplicableSources()
                .ToList();

            InitCategoriesPanelSourcesNodes(applicableSearchSources);
            HasSources = applicableSearchSources.Any();

            CreateSourceContextsForUnmanagedReplace();
        }

        public RootCategoryContextViewModel GetCategoryContextBySourceGuid(string sourceGuid)
        {
            if (sourceGuid == null)
            {
                return null;
            }

            // A linear search by Guid; when nothing matches, the default pair has a null Value, so
            // null is returned.
            return sourceContextsById.FirstOrDefault(context => context.Value.SearchSource.Guid == sourceGuid).Value;
        }

        public RootCategoryContextViewModel GetSourceContext(string sourceId)
        {
            if (sourceId == null)
            {
                return null;
            }

            // On a missing key the out variable stays null, which is returned.
            sourceContextsById.TryGetValue(sourceId, out var searchContext);
            return searchContext;
        }

        public RootCategoryContextViewModel GetAllCategorySearchContext()
        {
            return sourceContextsById.Values.FirstOrDefault(x => x.CategoryViewModel.IsAllCategory);
        }

        public RootCategoryContextViewModel GetCurrentSourceContext()
        {
            // With no selected root the id is null, so null is returned without a lookup.
            return GetSourceContext(CategoriesPanel.GetSelectedRoot()?.UniqueServerId);
        }

        public RootCategoryContextViewModel GetSourceContextByName(string name)
        {
            // The name match ignores case.
            return sourceContextsById.Values.FirstOrDefault(c => 
                string.Equals(c.SearchSource.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public CategoryContextViewModel GetCurrentContext()
        {
            return GetCurrentSourceContext()?.GetActiveContext();
        }

        public CategoryContextViewModel GetContextByName(string name)
        {
            // Returns the root context itself, whereas GetCurrentContext returns the root's active
            // context.
            return GetSourceContextByName(name);
        }

        public CategoryContextViewModel GetLocalLibraryContext(string filePath)
        {
            return sourceContextsById.Values
                                     .FirstOrDefault(c => 
                                     {
                                         if (c.SearchSource is ILocalLibrarySearchSource localLibrarySearchSource)
                                         {
                                            // Paths are compared as strings, ignoring case,
                                            // without any normalising, so two spellings of the
                                            // same file do not match.
                                            return string.Equals(localLibrarySearchSource.Path, filePath, StringComparison.OrdinalIgnoreCase);
                                         }

                                         return false;
                                     });
        }

        public void SetCurrentSourceContext(string sourceGuid)
        {
            var context = GetCategoryContextBySourceGuid(sourceGuid);
            // An unknown or null guid leaves the selection unchanged.
            if (context == null)
            {
                return;
            }

            CategoriesPanel.SetSelected(context.CategoryViewModel);
        }

        public void SaveStates()
        {
            // Saves settings for all remote contexts, not only those created in the latest pass.
            sourceContextsById.Values.Where(c => c.SearchSource.Type == SearchSourceType.Remote).ToList().ForEach(c => c.SaveSettings());
        }

        public void AddOrReplaceVirtualSource(ISearchSource source)
        {
            var rootCategory = RootCategoriesFactory.Create(source);

            var categoryVm = CategoriesPanel.CreateRootCategory(rootCategory);
            
            // The old context unregisters its events before the provider replaces the source, and
            // a new context keyed by UniqueId is made afterwards. It is neither preloaded nor
            // loaded.
            RemoveSourceContext(source.UniqueId);
            searchSourcesProvider.AddOrReplaceVirtualSource(source);
            AddSourceContext(source, categoryVm);

            CategoriesPanel.AddOrReplace(categoryVm);
        }

        public void RemoveVirtualSource(string sourceId)
        {
            RemoveSourceContext(sourceId);
            searchSourcesProvider.RemoveVirtualSource(sourceId);
        }

        private void RemoveSourceContext(string sourceId)
        {
            if (sourceContextsById.TryGetValue(sourceId, out var existingContext))
            {
                existingContext.UnregisterEvents();
                sourceContextsById.Remove(sourceId);
            }
        }

        private void AddSourceContext(ISearchSource source, CategoryViewModel categoryVm)
        {
            var context = CreateSourceContext<SearchContextViewModel>(source, categoryVm);

            sourceContextsById[source.UniqueId] = context;
        }

        private void UpdateState(IReadOnlyCollection<ISearchSource> searchSources)
        {
            HasSources = searchSources.Any();
        }

        private sealed class SearchSourceEqualityComparer : IEqualityComparer<ISearchSource>
        {
            public static IEqualityComparer<ISearchSource> Default { get; } = new SearchSourceEqualityComparer();

            public bool Equals(ISearchSource x, ISearchSource y)
            {
                // Sources are equal when both are the same reference or both are non-null with the
                // same UniqueId, regardless of their other properties.
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x == null || y == null)
                {
                    return false;
                }

                return string.Equals(x.UniqueId, y.UniqueId);
            }

            public int GetHashCode(ISearchSource obj)
            {
                // A source with a null UniqueId hashes to 0.
                return obj.UniqueId?.GetHashCode() ?? 0;
            }
        }
    }
}
