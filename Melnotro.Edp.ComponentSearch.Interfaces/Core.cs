using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Common.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.ComponentSearch.Interfaces
{
    /// <summary>
    /// Registration of the component search types into the container (implemented over Autofac by
    /// the view's container).
    /// </summary>
    public interface IContainerBuilder
    {
        void RegisterInstance<T>(T value) where T : class;

        void Register<T>();

        void Register<TImp, TServ>() where TImp : TServ;

        void RegisterSingeltone<TImp, TServ>() where TImp : TServ;

        void RegisterSingeltone<TImp, TServ1, TServ2>() where TImp : TServ1, TServ2;

        void RegisterServiceAndImplementationSingeltone<TImp, TServ>() where TImp : TServ;

        void RegisterSingeltone<T>();

        void RegisterInstancePerLifetimeScope<T>();

        void RegisterInstancePerLifetimeScope<TImp, TServ>();

        void RegisterInstancePerLifetimeScope<TImp, TServ1, TServ2>();
    }

    /// <summary>
    /// Where the components of a search source come from.
    /// </summary>
    public enum SearchSourceType
    {
        InvalidLibraryType,
        Server,
        Integration,
        IntegratedLibrary,
        Database,
        Datafile,
        SourceLibrary,
        SimulationLibrary,
        Simulation,
        FileSearch,
        FileName,
        SimilarSearch,
        FullSimilarSearch,
        SimilarItemSearch,
        SchComponent,
        SchComponentLibrary,
        SchematicLibrary,
        PcbLibrary,
        LocalPcb,
        LocalMultipartComponentDb,
        LocalMultipartComponentLibrary,
        LocalModelLibrary,
        StandaloneModel,
        SignalIntegrityModel,
        ExternalDbLib,
        MicrosoftSqlServer,
        OracleDb,
        PostgresSqlDb,
        Melnotro,
        MelnotroLive,
        Guidance,
        AccountDefault,
        OrganizationManagerComponents,
        Internal,
        Remote,
        Search,
        PartSearch,
        Supplier,
        Supply,
        SupplyChainEdpGeo,
        Uncategorized,

        // A server's components are the managed ones.
        Managed = Server,
        ServerManaged = Server,
        IntLib = IntegratedLibrary,
        DbLib = Database,
        DBLib = Database,
        DbLibrary = Database,
        SchLib = SchematicLibrary,
        PcbLib = PcbLibrary,
    }

    public enum CommandResult
    {
        Success,
        Error,
        NotSupported,
        NotAllowed,

        Succeeded = Success,
    }

    /// <summary>
    /// Actions the panel asks the host to carry out on components and libraries.
    /// </summary>
    public interface ICommandSender
    {
        CommandResult AddRemoveLibraries();

        CommandResult OpenReport(string libraryGuid);

        CommandResult ShowItemHistory(string serverGuid, string itemGuid);

        CommandResult EditRevision(string serverGuid, string itemGuid, string revisionGuid);

        Task<CommandResult> BatchEditRevision(string serverGuid, ICollection<KeyValuePair<string, string>> itemsRevisions);

        CommandResult EditLibraryComponent(string libraryGuid, string libraryPath, string name);

        CommandResult ShowInVaultExplorer(string serverGuid, string itemGuid, string revisionGuid);

        CommandResult BatchItemComponentTypeChange(string serverGuid, IEnumerable<string> itemGuids, string componentTypeToFocus, out string errorMessage);

        CommandResult DownloadComponents(string serverGuid, IEnumerable<string> revisionGuids);

        CommandResult CreateComponent();

        CommandResult ConfigureInstalledVaults();

        CommandResult ShowLoginDialog();

        CommandResult CloneItemRevision(string serverGuid, string itemGuid, string revisionGuid);

        bool CanShowMigrateLibraryDialog(string libraryPath);

        CommandResult ShowMigrateLibraryDialog(string libraryPath);

        CommandResult CreateModel(string vaultGuid, string folderGuid, string modelContentType);
    }

    /// <summary>
    /// Feature switches of the component search, read from the host's internal options.
    /// </summary>
    public interface IInternalOptions
    {
        bool IsLegacyLibrarySupported { get; }

        bool IsLegacyAfsFiltersSupported { get; }

        bool IsOnlyManagedSources { get; set; }

        bool IsBackgroundCachingEnabled { get; }

        int BackgroundCachingThreads { get; }

        bool IsPerformanceMetricsEnabled { get; }

        bool IsUnmanagedComponentsInGridFilteringEnabled { get; }

        bool IsAutoSearchEnabled { get; }

        bool IsGenericComponentsLogicEnabled { get; }
    }

    /// <summary>
    /// The models of a component: symbols, footprints, simulation and other models.
    /// </summary>
    public class ComponentModels
    {
        public List<SchPreview> Symbols { get; set; }

        public List<PcbPreview> Footprints { get; set; }

        public List<SimPreview> Simulations { get; set; }

        public List<OtherModel> Other { get; set; }
    }

    /// <summary>
    /// A found component (managed on a server or from a local library).
    /// </summary>
    public interface IComponentInfo
    {
        string Guid { get; }

        string Name { get; }

        string Category { get; }

        string Description { get; }

        string ItemGuid { get; }

        string RevisionHrid { get; }

        string SourceName { get; }

        string SourcePath { get; }

        /// <summary>
        /// The full path of the library file (empty for server components).
        /// </summary>
        string FullSourcePath { get; }

        string SourceGuid { get; }

        SearchSourceType SourceType { get; }

        bool IsManaged { get; }

        IReadOnlyCollection<ComponentParameter> DisplayedParameters { get; }

        IReadOnlyDictionary<string, string> DisplayedParametersValuesByName { get; }

        /// <summary>
        /// The links the component's parameters give (ComponentLinkNDescription/URL).
        /// </summary>
        IReadOnlyCollection<ParametersLinkDto> ParametersLinks { get; }

        bool IsPlacementAvailable { get; }

        bool IsDragDropAvailable { get; }

        bool CanEditSymbol { get; }

        bool CanEditFootprint { get; }

        bool CanCreateOrEditPCL { get; }

        string GetParameterValue(string name);

        void EditSymbol();

        void EditFootprint(string guid);

        uint GetRevisionStateColor();

        Task<RevisionInfoDto> GetRevisionInfoAsync();

        Task<ComponentModels> GetModelsAsync();

        Task PlaceAsync(SchPreview schPreview, int symbolPartIndex, PcbPreview pcbPreview, SimPreview simPreview, DateTime startTime);

        Task DragAndDropAsync(DragAndDropDetails dragAndDropDetails, DateTime startTime);

        Task<List<ManufacturerPart>> GetSupplyChainAsync();

        Task<List<IWhereUsedData>> GetWhereUsedAsync();

        Task<Revision> GetRevisionForReplace();

        Task<List<ItemLinkDto>> GetItemLinks();

        Task<string> GetDataSheetPathAsync(string itemGuid, string fileName);

        Task PreLoadModelsForPlacement();
    }

    /// <summary>
    /// Common state of the component infos; the sources fill in what they know.
    /// </summary>
    public abstract class AbstractComponentInfo : IComponentInfo
    {
        private static readonly IReadOnlyDictionary<string, string> NoParameters = new Dictionary<string, string>();

        private IReadOnlyDictionary<string, string> displayedParametersValuesByName = NoParameters;

        protected AbstractComponentInfo(string guid, string name, string category)
        {
            Guid = guid;
            Name = name;
            Category = category;
            DisplayedParameters = new List<ComponentParameter>();
        }

        public string Guid { get; }

        public string Name { get; }

        public string Category { get; }

        public string Description { get; protected set; }

        public string ItemGuid { get; protected set; }

        public string RevisionHrid { get; protected set; }

        public string SourceName { get; protected set; }

        public string SourcePath { get; protected set; }

        public string FullSourcePath => SourcePath ?? string.Empty;

        public string SourceGuid { get; protected set; }

        public SearchSourceType SourceType { get; protected set; }

        /// <summary>
        /// Components from a server are items with revisions; local library components have no
        /// item.
        /// </summary>
        public bool IsManaged => !string.IsNullOrEmpty(ItemGuid);

        public IReadOnlyCollection<ComponentParameter> DisplayedParameters { get; protected set; }

        public IReadOnlyDictionary<string, string> DisplayedParametersValuesByName => displayedParametersValuesByName;

        /// <summary>
        /// Links are numbered from 1 and read until a number has no URL; a link without a
        /// description is described by its URL.
        /// </summary>
        public IReadOnlyCollection<ParametersLinkDto> ParametersLinks
        {
            get
            {
                var links = new List<ParametersLinkDto>();
                for (var index = 1; displayedParametersValuesByName.TryGetValue("ComponentLink" + index + "URL", out var url) && !string.IsNullOrEmpty(url); index++)
                {
                    displayedParametersValuesByName.TryGetValue("ComponentLink" + index + "Description", out var description);
                    links.Add(new ParametersLinkDto(string.IsNullOrEmpty(description) ? url : description, url));
                }

                return links;
            }
        }

        public abstract bool IsPlacementAvailable { get; }

        public abstract bool IsDragDropAvailable { get; }

        public abstract bool CanEditSymbol { get; }

        public abstract bool CanEditFootprint { get; }

        public abstract bool CanCreateOrEditPCL { get; }

        /// <summary>
        /// The displayed value of a parameter, or an empty string when the component has none.
        /// </summary>
        public string GetParameterValue(string name)
        {
            return name != null && displayedParametersValuesByName.TryGetValue(name, out var value) ? value ?? string.Empty : string.Empty;
        }

        public abstract void EditSymbol();

        public abstract void EditFootprint(string guid);

        public abstract uint GetRevisionStateColor();

        public abstract Task<RevisionInfoDto> GetRevisionInfoAsync();

        public abstract Task<ComponentModels> GetModelsAsync();

        public abstract Task PlaceAsync(SchPreview schPreview, int symbolPartIndex, PcbPreview pcbPreview, SimPreview simPreview, DateTime startTime);

        public abstract Task DragAndDropAsync(DragAndDropDetails dragAndDropDetails, DateTime startTime);

        public abstract Task<List<ManufacturerPart>> GetSupplyChainAsync();

        public abstract Task<List<IWhereUsedData>> GetWhereUsedAsync();

        public abstract Task<Revision> GetRevisionForReplace();

        public abstract Task<List<ItemLinkDto>> GetItemLinks();

        public abstract Task<string> GetDataSheetPathAsync(string itemGuid, string fileName);

        /// <summary>
        /// Loads the models, so that placing does not wait for them.
        /// </summary>
        public virtual Task PreLoadModelsForPlacement()
        {
            return GetModelsAsync();
        }

        /// <summary>
        /// Names are matched without regard to case.
        /// </summary>
        protected void SetDisplayedParametersValues(IDictionary<string, string> values)
        {
            displayedParametersValuesByName = new Dictionary<string, string>(values, StringComparer.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// A link (e.g. a datasheet) given by the parameters of a component.
    /// </summary>
    public class ParametersLinkDto
    {
        public ParametersLinkDto(string description, string url)
        {
            Description = description;
            Url = url;
        }

        public string Description { get; }

        public string Url { get; }
    }

    public enum SearchResultErrorCode
    {
        None,
        PageSizeTooLarge,
        ResultedItemCountLimitExceeded,

        NoError = None,
    }

    /// <summary>
    /// One page of found components, with the filters (facets) that go with the search.
    /// </summary>
    public class SearchResultPage
    {
        private static readonly AsyncLazy<SearchSourceFilters?> NoFilters = new AsyncLazy<SearchSourceFilters?>(() => Task.FromResult<SearchSourceFilters?>(null));

        private List<IComponentInfo> items;

        public SearchResultPage(IEnumerable<IComponentInfo> items, SearchRequest request)
            : this(items, NoFilters, request)
        {
        }

        public SearchResultPage(IEnumerable<IComponentInfo> items, SearchRequest request, SearchSourceFilters? filters)
            : this(items, new AsyncLazy<SearchSourceFilters?>(() => Task.FromResult(filters)), request)
        {
        }

        public SearchResultPage(IEnumerable<IComponentInfo> items, AsyncLazy<SearchSourceFilters?> filters, SearchRequest request)
        {
            this.items = items?.ToList() ?? new List<IComponentInfo>();
            Filters = filters ?? NoFilters;
            Request = request;
        }

        public IReadOnlyList<IComponentInfo> Items => items;

        public AsyncLazy<SearchSourceFilters?> Filters { get; }

        public SearchRequest Request { get; }

        public SearchResultErrorCode ErrorCode { get; private set; }

        public static SearchResultPage CreateErrorPageResult(SearchResultErrorCode errorCode, SearchRequest request)
        {
            var page = new SearchResultPage(null, request, null);
            page.SetErrorCode(errorCode);
            return page;
        }

        public void ConcatMoreItems(IEnumerable<IComponentInfo> moreItems)
        {
            items.AddRange(moreItems ?? Enumerable.Empty<IComponentInfo>());
        }

        public void SetErrorCode(SearchResultErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }
    }

    /// <summary>
    /// Pages through the results of one search.
    /// </summary>
    public interface ISearchResultEnumerator
    {
        SearchRequest Request { get; }

        long? TotalFound { get; }

        bool CanResumeSearch { get; }

        Task<SearchResultPage> GetPageAsync(CancellationToken cancellationToken);

        Task<ISearchResultEnumerator> ApplyFiltersAsync(FiltersToApply availableFilters);

        void UpdatePageSize(int newPageSize);
    }
}
