/*
 * Gathers search sources from the server, client and virtual providers into one dictionary keyed
 * by UniqueId, ignoring case. The dictionary is built lazily and rebuilt whenever the cached field
 * is set back to null. Methods that change a provider forward the change and then drop the cache,
 * so the next read rebuilds it. A read also drops the cache when the server provider's current
 * source id is missing from it. The main server source is wrapped in
 * ServerSearchSourceCacheWrapper, which can be reset and preloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using DevExpress.Mvvm.Native;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public sealed class SearchSourcesProvider : ISearchSourcesProvider
    {
        private readonly IClientSearchSourceProvider clientSearchSourceProvider;
        private readonly IServerSearchSourceProvider serverSearchSourceProvider;
        private readonly IVirtualSearchSourceProvider virtualSearchSourceProvider;
        private readonly IGenericComponentsInternalService genericComponentsInternalService;

        /// <summary>
        /// Null means stale; the next GetSearchSourcesDictionary call rebuilds it from all three
        /// providers.
        /// </summary>
        private IDictionary<string, ISearchSource> searchSources = null;

        public SearchSourcesProvider(
            IServerSearchSourceProvider serverSearchSourceProvider,
            IClientSearchSourceProvider clientSearchSourceProvider,
            IVirtualSearchSourceProvider virtualSearchSourceProvider,
            IGenericComponentsInternalService genericComponentsInternalService)
        {
            this.serverSearchSourceProvider = serverSearchSourceProvider;
            this.clientSearchSourceProvider = clientSearchSourceProvider;
            this.virtualSearchSourceProvider = virtualSearchSourceProvider;
            this.genericComponentsInternalService = genericComponentsInternalService;
        }

        public void ResetClientSources()
        {
            // Passes false, unlike ResetAllSources, which forwards its refreshData flag; the
            // server and virtual caches are left untouched here.
            clientSearchSourceProvider.ClearMemoryCache(false);

            // force source collection refresh to reset all active sources
            searchSources = null;
        }

        public void ResetAllSources(bool refreshData)
        {
            serverSearchSourceProvider.ClearMemoryCache();

            clientSearchSourceProvider.ClearMemoryCache(refreshData);

            virtualSearchSourceProvider.ClearMemoryCache(false);

            // force source collection refresh to reset all active sources
            searchSources = null;

            // Runs after the cache is cleared, so GetSearchSources rebuilds the dictionary and the
            // wrappers reset are the ones in the new collection.
            GetSearchSources()
                .OfType<ServerSearchSourceCacheWrapper>()
                .ForEach(source => source.Reset(ServerSearchSourceCacheWrapper.ResetMode.All));
        }

        public void OnServerFoldersUpdated(List<string> guids)
        {
            serverSearchSourceProvider.OnServerFoldersUpdated(guids);
        }

        public ICollection<ISearchSource> GetSearchSources()
        {
            var dictionary = GetSearchSourcesDictionary();
            // Returns the Values of the current dictionary; a later rebuild assigns a new
            // dictionary, so a caller holding this collection keeps the old set.
            return dictionary.Values;
        }

        public void StartPreloadServerSources()
        {
            // ForEach does not await the async lambdas, so the preloads run concurrently and this
            // method returns as soon as all of them are started.
            GetSearchSources().OfType<IServerSearchSource>().ForEach(async source => await PreloadServerSourceAsync(source).ConfigureAwait(continueOnCapturedContext: true));
        }

        public bool TryGetSource(string sourceId, out ISearchSource source)
        {
            var dictionary = GetSearchSourcesDictionary();
            return dictionary.TryGetValue(sourceId, out source);
        }

        public void UpdateServerSearchSource()
        {
            serverSearchSourceProvider.UpdateSearchSource();
            // The cache is dropped after the provider updates, so the next read picks up the new
            // server source.
            searchSources = null;
        }

        public void RefreshGenericServiceInfo()
        {
            serverSearchSourceProvider?.RefreshGenericServiceInfo();
        }

        public void RetrieveLifeCycleStates()
        {
            serverSearchSourceProvider.RetrieveLifeCycleStates();
        }

        private IEnumerable<ISearchSource> EnumerateSearchSources()
        {
            var serverSources = GetServerSources();
            var clientSources = GetClientSources();
            // Union removes duplicate references, and the virtual provider is given the combined
            // server and client list. Two distinct sources whose UniqueId values match ignoring
            // case would make the later ToDictionary call throw.
            var result = serverSources
                .Union(clientSources)
                .ToList();

            var virtualSearchSources = virtualSearchSourceProvider.GetSearchSources(result);

            return result.Union(virtualSearchSources).ToList();
        }

        private List<ISearchSource> GetClientSources()
        {
            return clientSearchSourceProvider.GetSearchSources().ToList();
        }

        private IDictionary<string, ISearchSource> GetSearchSourcesDictionary()
        {
            var serverSearchSource = serverSearchSourceProvider.GetSearchSource();
            // Comparing with false skips a null cache (null == false is false). Only a built cache
            // that lacks the server source's id is cleared, for example after the server switches
            // to a source with a new UniqueId.
            if (serverSearchSource != null && searchSources?.ContainsKey(serverSearchSource.UniqueId) == false)
            {
                // force refresh sources if server source has been changed
                searchSources = null;
            }

            if (searchSources == null)
            {
                // trigger lazy initialization
                searchSources = EnumerateSearchSources().ToDictionary(source => source.UniqueId, source => source, StringComparer.OrdinalIgnoreCase);
            }

            return searchSources;
        }

        private List<ISearchSource> GetServerSources()
        {
            // The main server source, when present, is wrapped and placed first, followed by the
            // model sources returned through the out list. Without a main source, those model
            // sources are not returned and the list is empty.
            var searchSource = serverSearchSourceProvider.GetSearchSources(out var serverModelSourceList);
            if (searchSource != null)
            {
                var source = new ServerSearchSourceCacheWrapper(searchSource);
                var serverSources = new List<ISearchSource> { source };
                serverSources.AddRange(serverModelSourceList);
                return serverSources;
            }

            return new List<ISearchSource>();
        }

        private async Task PreloadServerSourceAsync(IServerSearchSource source)
        {
            // Any exception from the reset or from either load is caught and discarded, so one
            // failing source leaves no trace and does not affect the other preloads.
            try
            {
                (source as ServerSearchSourceCacheWrapper)?.Reset(ServerSearchSourceCacheWrapper.ResetMode.Categories | ServerSearchSourceCacheWrapper.ResetMode.Filters);

                await source.GetCategoriesAsync().ConfigureAwait(false);
                // The null is cast so the call binds to the IEnumerable<CategoryValue> overload;
                // null here asks for filters without a category restriction passed in.
                await source.GetAvailableFiltersByCategoriesAsync((IEnumerable<CategoryValue>)null, false).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        public void AddOrReplaceVirtualSource(ISearchSource source)
        {
            virtualSearchSourceProvider.AddOrReplaceSource(source);
            // Dropping the cache makes the next lookup see the added or replaced virtual source.
            searchSources = null;
        }

        public void RemoveVirtualSource(string sourceId)
        {
            virtualSearchSourceProvider.Remove(sourceId);
            searchSources = null;
        }

        public void OnRefresh()
        {
            var serverSearchSource = serverSearchSourceProvider.GetSearchSource();
            if (serverSearchSource != null)
            {
                // Does nothing when the server provider has no current source.
                genericComponentsInternalService.OnSearchSourceUpdated(serverSearchSource);
            }
        }
    }
}
