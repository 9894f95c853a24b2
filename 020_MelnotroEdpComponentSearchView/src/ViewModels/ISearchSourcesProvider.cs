/*
 * Contract for managing search sources. It lists them, looks one up by id using the Try pattern,
 * and preloads and refreshes server sources. It can also reset the client sources or all sources,
 * and add, replace or remove virtual sources by id.
 */
using System.Collections.Generic;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public interface ISearchSourcesProvider
    {
        ICollection<ISearchSource> GetSearchSources();

        bool TryGetSource(string sourceId, out ISearchSource source);

        void OnServerFoldersUpdated(List<string> guids);

        void StartPreloadServerSources();

        void UpdateServerSearchSource();

        void ResetClientSources();

        void ResetAllSources(bool refreshData);

        void AddOrReplaceVirtualSource(ISearchSource source);

        void RemoveVirtualSource(string sourceId);

        void RefreshGenericServiceInfo();

        void RetrieveLifeCycleStates();
    }
}
