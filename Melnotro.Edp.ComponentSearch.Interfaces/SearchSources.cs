using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;

namespace Melnotro.Edp.ComponentSearch.Interfaces.SearchSources
{
    /// <summary>
    /// Kinds of server models (and model sources) the panel searches.
    /// </summary>
    public enum ModelKind
    {
        Footprint,
        Symbol,
        PartSimulation,
        SchComponent,
        Server,
        Plugin,
        FunctionalRule,
        WorkflowManager,

        Schematic = Symbol,
        // The server source provider's third models source, which 019 names, lists and indexes as
        // the simulation models (ModelKindHelpers, ServerModelItemInfo).
        Pcb3DModel = PartSimulation,
        Simulation = PartSimulation,
        SimModel = PartSimulation,
    }

    /// <summary>
    /// A place components are searched in (a server, a library, a virtual source).
    /// </summary>
    public interface ISearchSource
    {
        /// <summary>
        /// Tells apart sources with the same GUID (e.g. the online and offline source of a server).
        /// </summary>
        string UniqueId { get; }

        string Guid { get; }

        string Name { get; }

        SearchSourceType Type { get; }

        bool HasFilters { get; }

        bool IsFacetCountSupported { get; }

        List<string> DefaultFields { get; }

        List<string> FixedFields { get; }

        Task<ISearchResultEnumerator> SearchAsync(SearchRequest request);

        Task<ISearchResultEnumerator> SearchRevisionAsync(RevisionSearchRequest request);
    }

    /// <summary>
    /// A source that tells which filters (facets) its components have.
    /// </summary>
    public interface IFiltersProvider
    {
        Task<SearchSourceFilters> GetAvailableFiltersByCategoriesAsync(IEnumerable<CategoryValue> categories, bool ignoreCategoriesProcessing = false);
    }

    /// <summary>
    /// A source made over another one (e.g. a similar search), re-made when that one changes.
    /// </summary>
    public interface ISearchSourceWrapper : ISearchSource
    {
        string OriginSourceUniqueId { get; }

        ISearchSourceWrapper Recreate(ISearchSource originSource);
    }

    public interface ISimilarSearchSource : ISearchSourceWrapper, IFiltersProvider
    {
        CategoryValue RootCategory { get; }

        SearchSourceType OriginSourceType { get; }
    }

    /// <summary>
    /// The components of a workspace server.
    /// </summary>
    public interface IServerSearchSource : ISearchSource, IFiltersProvider, IDisposable
    {
        IAfsConnectionInfo ConnectionInfo { get; }

        bool IsOffline { get; }

        Task<List<CategoryValue>> GetCategoriesAsync();

        void RetrieveLifeCycleStates();

        /// <summary>
        /// The next request signs in again.
        /// </summary>
        void InvalidateSession();
    }

    /// <summary>
    /// The models of one kind on a workspace server.
    /// </summary>
    public interface IServerModelsSearchSource : IServerSearchSource
    {
        ModelKind Kind { get; }
    }

    /// <summary>
    /// One library file.
    /// </summary>
    public interface ILocalLibrarySearchSource : ISearchSource
    {
        string Path { get; }

        List<string> KeyFields { get; }

        bool IsSimulationLibrarySource { get; }
    }

    /// <summary>
    /// Lets the user stop a running search; the searcher polls it.
    /// </summary>
    public interface IInterruptor
    {
        bool GetInterrupted();

        void Reset();

        void Interrupt();
    }

    /// <summary>
    /// The libraries found by the host's advanced file search.
    /// </summary>
    public interface IFileBasedSearchSource : ISearchSource
    {
        bool ShowFileBasedSearchDialog(out IInterruptor interruptor, Action<ISearchResultEnumerator> searchResultHandler, Action<SearchResultPage> pageHandler);
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces
{
    /// <summary>
    /// A found server model (footprint, symbol, simulation model) rather than a component.
    /// </summary>
    public interface IServerModelItem : IComponentInfo
    {
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.SearchSourceProviders
{
    using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;

    /// <summary>
    /// The local library sources of the host.
    /// </summary>
    public interface IClientSearchSourceProvider
    {
        IEnumerable<ISearchSource> GetSearchSources();

        void ClearMemoryCache(bool refreshData);
    }

    /// <summary>
    /// Sources added at run time over the real ones.
    /// </summary>
    public interface IVirtualSearchSourceProvider
    {
        IEnumerable<ISearchSource> GetSearchSources(List<ISearchSource> realSources);

        void AddOrReplaceSource(ISearchSource source);

        void Remove(string uniqueId);

        void ClearMemoryCache(bool refreshData);
    }

    /// <summary>
    /// The source of the server the host is connected to (or last was), and its model sources.
    /// </summary>
    public interface IServerSearchSourceProvider : IDisposable
    {
        IServerSearchSource GetSearchSource();

        IServerSearchSource GetSearchSources(out IReadOnlyCollection<IServerModelsSearchSource> modelsSources);

        void UpdateSearchSource();

        void ClearMemoryCache();

        void OnServerFoldersUpdated(List<string> guids);

        void RefreshGenericServiceInfo();

        void RetrieveLifeCycleStates();
    }
}
