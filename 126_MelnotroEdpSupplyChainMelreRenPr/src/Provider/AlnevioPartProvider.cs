using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.PartSource.Melnotro.SearchManager;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using Melnotro.Edp.SupplyChain.Common;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts;
using Melnotro.Edp.SupplyChain.MelreRen.Preferences.Views;
using RT_ClientServerInterface;

namespace Melnotro.Edp.SupplyChain.MelreRen
{
    /// <summary>
    /// The cloud part provider: the supply chain's view of the Alnevio part source, searched with
    /// the user's supplier, location and currency preference.
    /// </summary>
    public class AlnevioPartProvider : IPartProvider, IPartSearch, ISupplierPartManager, IAlternativesSearch, ISuggestionsSearch, IHasPartCategories, IPartProviderOptions
    {
        private readonly AlnevioSupplierPreferences preferences;
        private readonly AlnevioSearchManager searchManager;
        private readonly object preferencesLock = new object();

        public AlnevioPartProvider() : this(new HostPreferenceRepository())
        {
        }

        public AlnevioPartProvider(IPreferenceRepository repository)
        {
            preferences = new AlnevioSupplierPreferences(repository);
            searchManager = new AlnevioSearchManager(GetPreference);
            Enabled = true;
        }

        public static PartProviderInfo ProviderInfo => AlnevioSearchManager.PartProviderInfo;

        PartProviderInfo IPartProvider.ProviderInfo => ProviderInfo;

        public PartSourceType PartSourceType => AlnevioSearchManager.PartSourceType;

        public bool Enabled { get; set; }

        public bool IsAvailable() => Enabled;

        public void LoadPreferences()
        {
            lock (preferencesLock)
            {
                preferences.Load();
            }
        }

        public void SavePreferences()
        {
            preferences.Save();
        }

        /// <summary>
        /// The preference is read from the repository on first use.
        /// </summary>
        private AlnevioPreference GetPreference()
        {
            lock (preferencesLock)
            {
                if (preferences.Preference == null)
                {
                    preferences.Load();
                }
                return preferences.Preference;
            }
        }

        public void SetLiveSession(string liveSessionId)
        {
            searchManager.SetLiveSession(liveSessionId);
        }

        /// <summary>
        /// Reads the preference (and with it the supplier list of the service) in the background,
        /// so that the first search does not wait for it.
        /// </summary>
        public void SpeedUpFirstRun()
        {
            Task.Run(() => GetPreference());
        }

        public IOptionsPage GetOptionsPage() => new PartsProviderOptionsForm(preferences);

        public PartsResult Get(PartsRequest request) => GetAsync(request).Result;

        public Task<PartsResult> GetAsync(PartsRequest request) => searchManager.GetAsync(request, CancellationToken.None);

        public BatchPartsResult Get(BatchPartsRequest request) => GetAsync(request, CancellationToken.None).Result;

        public Task<BatchPartsResult> GetAsync(BatchPartsRequest request, CancellationToken cancellationToken) => searchManager.GetBatchAsync(request, cancellationToken);

        public BatchPartsBySpnResult Get(BatchGetBySpnRequest request) => GetAsync(request, CancellationToken.None).Result;

        public Task<BatchPartsBySpnResult> GetAsync(BatchGetBySpnRequest request, CancellationToken cancellationToken) => searchManager.GetBatchAsync(request, cancellationToken);

        public IReadOnlyList<ManufacturerInfo> GetAllManufactures() => searchManager.GetAllManufactures();

        public SearchResult Search(SearchRequest request) => SearchAsync(request, CancellationToken.None).Result;

        public Task<SearchResult> SearchAsync(SearchRequest request) => SearchAsync(request, CancellationToken.None);

        /// <summary>
        /// A faceted request also gets the filters and category counts of what it found.
        /// </summary>
        public async Task<SearchResult> SearchAsync(SearchRequest request, CancellationToken cancellationToken)
        {
            if (request is FacetedSearchRequest)
            {
                return await searchManager.FacetedSearchAsync(request, cancellationToken).ConfigureAwait(false);
            }
            return await searchManager.SearchAsync(request, cancellationToken).ConfigureAwait(false);
        }

        public IList<Supplier> GetAllSuppliers() => searchManager.GetAllSuppliers();

        public IList<Supplier> GetSelectedSuppliers() => searchManager.GetSelectedSuppliers();

        public SupplierPartsResult GetSupplierParts(SupplierPartsRequest request) => GetSupplierPartsAsync(request).Result;

        /// <summary>
        /// Asked as a batch of one part.
        /// </summary>
        public async Task<SupplierPartsResult> GetSupplierPartsAsync(SupplierPartsRequest request)
        {
            var batch = new BatchSupplierPartsRequest
            {
                ProviderInfo = request.ProviderInfo,
                PartsDescriptors = new List<PartDescriptor> { request.PartDescriptor },
                Options = request.Options,
                InStock = request.InStock,
                Metadata = request.Metadata
            };
            var result = await GetSupplierPartsAsync(batch, CancellationToken.None).ConfigureAwait(false);
            return result.SupplierParts != null && result.SupplierParts.TryGetValue(request.PartDescriptor, out var parts)
                ? new SupplierPartsResult { SupplierParts = parts }
                : SupplierPartsResult.Empty;
        }

        public BatchSupplierPartsResult GetSupplierParts(BatchSupplierPartsRequest request) => GetSupplierPartsAsync(request, CancellationToken.None).Result;

        public Task<BatchSupplierPartsResult> GetSupplierPartsAsync(BatchSupplierPartsRequest request, CancellationToken cancellationToken) => searchManager.GetSupplierPartsAsync(request, cancellationToken);

        public PartsResult Get(GetBySpnRequest request) => GetAsync(request).Result;

        public Task<PartsResult> GetAsync(GetBySpnRequest request) => searchManager.GetAsync(request, CancellationToken.None);

        public AlternativesResult GetAlternatives(AlternativesRequest request) => GetAlternativesAsync(request).Result;

        public Task<AlternativesResult> GetAlternativesAsync(AlternativesRequest request) => searchManager.GetAlternativesAsync(request, CancellationToken.None);

        public SuggestionsResult GetSuggestions(SuggestionsRequest request) => GetSuggestionsAsync(request).Result;

        public Task<SuggestionsResult> GetSuggestionsAsync(SuggestionsRequest request) => searchManager.GetSuggestionsAsync(request, CancellationToken.None);

        public CategoriesTree GetCategories() => GetCategoriesAsync().Result;

        public Task<CategoriesTree> GetCategoriesAsync() => searchManager.GetCategoriesAsync(CancellationToken.None);
    }
}
