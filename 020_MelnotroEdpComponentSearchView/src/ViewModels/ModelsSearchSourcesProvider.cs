/*
 * Exposes server model search sources through a lazily built dictionary keyed by each source's
 * UniqueId, ignoring case. The reset methods and UpdateServerSearchSource drop the dictionary. It
 * is also rebuilt when the server provider's chosen source is missing from it, so the next lookup
 * reloads the list from the server provider. Virtual sources and the service-info operations are
 * not supported and throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.View.Utils;
using DevExpress.Mvvm.Native;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public sealed class ModelsSearchSourcesProvider : ISearchSourcesProvider
    {
        private readonly IServerSearchSourceProvider serverSearchSourceProvider;
        private IDictionary<string, ISearchSource> searchSources;  

        public SearchMode Mode { get; private set; }

        public ModelsSearchSourcesProvider(IServerSearchSourceProvider serverSearchSourceProvider)
        {
            this.serverSearchSourceProvider = serverSearchSourceProvider;
        }

        public void ResetClientSources()
        {
            searchSources = null;
        }

        /// <summary>
        /// Clears the server provider's memory cache first, then forces a rebuild so that the
        /// wrappers reset below are the freshly fetched ones.
        /// </summary>
        public void ResetAllSources(bool refreshData)
        {
            serverSearchSourceProvider.ClearMemoryCache();

            searchSources = null;
            GetSearchSources().OfType<ServerSearchSourceCacheWrapper>().ForEach(source =>
            {
                source.Reset(ServerSearchSourceCacheWrapper.ResetMode.All);
            });
        }

        public void OnServerFoldersUpdated(List<string> guids)
        {
            serverSearchSourceProvider.OnServerFoldersUpdated(guids);
        }

        public ICollection<ISearchSource> GetSearchSources()
        {
            return GetSearchSourcesDictionary().Values;
        }


        /// <summary>
        /// Does nothing here; sources load on first lookup through GetSearchSourcesDictionary.
        /// </summary>
        public void StartPreloadServerSources() { }

        public bool TryGetSource(string sourceId, out ISearchSource source)
        {
            return GetSearchSourcesDictionary().TryGetValue(sourceId, out source);
        }

        public void UpdateServerSearchSource()
        { 
            serverSearchSourceProvider.UpdateSearchSource();
            searchSources = null;
        }

        private IDictionary<string, ISearchSource> GetSearchSourcesDictionary()
        {
            var chosenSearchSource = serverSearchSourceProvider.GetSearchSource();
            if (chosenSearchSource != null)
            {
                // When no dictionary is cached, the null-conditional yields null rather than
                // false, so this branch is skipped and the rebuild below handles that case.
                if (searchSources?.ContainsKey(chosenSearchSource.UniqueId) == false)
                {
                    searchSources = null;
                }
            }

            if (searchSources == null)
            {
                // ToDictionary throws if two sources share a UniqueId that differs only in case,
                // for example "Lib" and "LIB".
                searchSources = GetServerSources().ToDictionary(source => source.UniqueId, source => source, StringComparer.OrdinalIgnoreCase);
            }
            
            return searchSources;
        }

        private List<ISearchSource> GetServerSources()
        {
            IReadOnlyCollection<IServerModelsSearchSource> sources;
            // A null result from the provider means there are no sources and gives an empty list;
            // otherwise the out collection is copied into a new list.
            if (serverSearchSourceProvider.GetSearchSources(out sources) == null)
            {
                return new List<ISearchSource>();
            }

            return new List<ISearchSource>(sources);
        }

        public void AddOrReplaceVirtualSource(ISearchSource source)
        {
            throw new NotSupportedException();
        }

        public void RemoveVirtualSource(string sourceId)
        {
            throw new NotSupportedException();
        }

        public void RefreshGenericServiceInfo()
        {
            throw new NotSupportedException();
        }

        public void RetrieveLifeCycleStates()
        {
            throw new NotSupportedException();
        }
    }
}
