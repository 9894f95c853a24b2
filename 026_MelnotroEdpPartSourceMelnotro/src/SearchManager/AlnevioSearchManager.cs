/*
 * Adapts a remote part-search client (IAlnevioClient) to the supply-chain contracts. Each public
 * operation maps a contract request into a client request object, runs the synchronous client call
 * on a task through SyncToAsync, and converts the returned components into contract DTOs. Batch
 * lookups go through nested ChunkedBatchExecutor subclasses, whose MakeRequest, Execute and
 * ParseResponse overrides build a client request, run it and pair the response with the
 * descriptors. After parts are found, ProcessAdditionalDataAsync can fetch supplier links for
 * their ids in a second batch. Those links are shaped by the user preference, which is read
 * through GetPreference on each call rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Alnevio;
using Melnotro.Alnevio.Dto;
using Melnotro.Alnevio.Exceptions;
using Melnotro.Edp.PartSource.Melnotro.Exceptions;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Contracts = Melnotro.Edp.SupplyChain.Contracts;
using PriceBreak = Melnotro.Edp.SupplyChain.Contracts.Dto.PriceBreak;
using Stock = Melnotro.Edp.SupplyChain.Contracts.Dto.Stock;

namespace Melnotro.Edp.PartSource.Melnotro.SearchManager
{
    /// <summary>
    /// Holds only the client and the preference getter set at construction. The ToDto and FromDto
    /// converters are static, so they use no instance state.
    /// </summary>
    public class AlnevioSearchManager
    {
        /// <summary>
        /// Used to build PartProviderInfo. GetSupplierPartsAsync compares it with
        /// request.ProviderInfo.Guid using string inequality, so a Guid string that differs only in
        /// letter case counts as another provider there.
        /// </summary>
        private const string PartProviderGuid = "7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8";
        private const string PartProviderName = "Alnevio";

        /// <summary>
        /// Page size sent as Limit to most client calls. SearchAsync asks for one more item,
        /// because it treats the first returned component as a suggestion rather than a result.
        /// </summary>
        private const int GetPartsLimit = 100;
        // value defines min count of letters which needs to invoke suggestions 
        private const int MinSuggestionQueryLength = 2;

        /// <summary>
        /// GetCategory keeps only the text after the last occurrence of this separator in the
        /// deepest category path.
        /// </summary>
        private const string ServerCategoriesPathSeparator = ">";

        /// <summary>
        /// Values of AttributeFilter.Kind. When the server sends a filter with no Id, they decide
        /// which special id ToDto(AttributeFilter) assigns.
        /// </summary>
        private const string ServerFilterKindCategory = "Category";
        private const string ServerFilterKindManufacturer = "Manufacturer";

        //id for special filter means "id" for category is "_Category" and so on
        private const string SpecialIdCategory = "_Category";
        /// <summary>
        /// IsSpecialId removes all five special ids from the selections sent to the server.
        /// _HasModel is also read by GetMelnotroFilterMode.
        /// </summary>
        private const string SpecialIdManufacturer = "_Manufacturer";
        private const string SpecialIdInStock = "_InStock";
        private const string SpecialIdRoHS = "_RoHS";
        private const string SpecialIdHasModel = "_HasModel";

        /// <summary>
        /// ParseSpecialIdValue lowercases the first checked value before comparing it with these,
        /// so "Yes" and "YES" both give true and any other text gives null.
        /// </summary>
        private const string TrueValue = "yes";
        private const string FalseValue = "no";

        /// <summary>
        /// Shared by every instance. It is stamped onto every converted part and compared through
        /// Equals with the ProviderInfo of incoming requests.
        /// </summary>
        public static PartProviderInfo PartProviderInfo { get; } = new PartProviderInfo(
            PartProviderName, PartProviderGuid, PartProviderType.Cloud
        );

        public static PartChoiceType PartChoiceType { get; } = PartChoiceType.Service;

        public static PartSourceType PartSourceType { get; } = PartSourceType.Cloud;

        public PartProviderInfo ProviderInfo => PartProviderInfo;

        /// <summary>
        /// Every remote call in the class goes through this client, including the calls made by the
        /// nested batch executors, which receive it in their constructors.
        /// </summary>
        public IAlnevioClient Client { get; }

        /// <summary>
        /// Invoked at the start of each operation that needs supplier choices, currencies or
        /// locations, so a changed preference takes effect on the next call without rebuilding the
        /// manager.
        /// </summary>
        public Func<AlnevioPreference> GetPreference { get; }

        /// <summary>
        /// Chains to the two-argument constructor, passing the client exposed as Alnevio.Client.
        /// </summary>
        public AlnevioSearchManager(Func<AlnevioPreference> getPreference) : this(Alnevio.Client, getPreference)
        {
        }

        public AlnevioSearchManager(IAlnevioClient client, Func<AlnevioPreference> getPreference)
        {
            Client = client;
            GetPreference = getPreference;
        }

        /// <summary>
        /// Builds its own AlnevioClient from the given connection parameters instead of taking a
        /// ready client.
        /// </summary>
        public AlnevioSearchManager(IConnectionParametersProvider connectionParametersProvider, Func<AlnevioPreference> getPreference)
        {
            Client = new AlnevioClient(connectionParametersProvider);
            GetPreference = getPreference;
        }

        /// <summary>
        /// Synchronous call with an empty manufacturers request. Each returned item keeps only its
        /// name and aliases.
        /// </summary>
        public IReadOnlyList<SupplyChain.Contracts.PartProviders.ManufacturerInfo> GetAllManufactures()
        {
            var manufacturers = new List<SupplyChain.Contracts.PartProviders.ManufacturerInfo>();
            Client.GetAllManufacturers(new RequestManufacturers()).ForEach(i => { manufacturers.Add(new SupplyChain.Contracts.PartProviders.ManufacturerInfo(i.Name, i.Aliases)); });
            return manufacturers;
        }

        /// <summary>
        /// Entry point for a single part lookup. A request whose ProviderInfo is null is served,
        /// while one naming another provider gets an empty result with no remote call and no
        /// validation. An empty or null descriptor Id selects the part-number search. Otherwise the
        /// Id must parse as a long, and long.Parse throws on text such as "abc". Supplier links are
        /// attached afterwards when the options ask for them.
        /// </summary>
        public async Task<Contracts.Dto.PartsResult> GetAsync(PartsRequest request, CancellationToken cancellationToken)
        {
            if (request.ProviderInfo != null && !PartProviderInfo.Equals(request.ProviderInfo))
            {
                return Contracts.Dto.PartsResult.CreateEmpty();
            }

            request.Validate();

           // Both branches return a PartsResult whose parts still have null SupplierLinks.
           // ProcessAdditionalDataAsync fills them, so this awaited lookup must finish before that
           // step runs.
           var result = await (string.IsNullOrEmpty(request.Descriptor.Id)
                ? GetByMpnAsync(request, cancellationToken)
                : GetByIdAsync(request, cancellationToken)
            ).ConfigureAwait(false);

            await ProcessAdditionalDataAsync(result, request, cancellationToken).ConfigureAwait(false);
            return result;
        }

        /// <summary>
        /// Batch counterpart of GetAsync. Cancellation is checked before anything else, and an
        /// empty descriptor list returns early without a remote call.
        /// </summary>
        public async Task<BatchPartsResult> GetBatchAsync(BatchPartsRequest request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (request.ProviderInfo != null && !PartProviderInfo.Equals(request.ProviderInfo))
            {
                return BatchPartsResult.CreateEmpty();
            }

            request.Validate();

            if (request.Descriptors.Count == 0)
            {
                return BatchPartsResult.CreateEmpty();
            }

            // The mode is chosen from the first descriptor only. If the first descriptor has an
            // Id, the whole batch is resolved by id; if it has none, the whole batch is resolved
            // by part number.
            var result = await (string.IsNullOrEmpty(request.Descriptors.First().Id)
                ? GetByMpnBatchAsync(request, cancellationToken)
                : GetByIdBatchAsync(request, cancellationToken)
            ).ConfigureAwait(false);

            await ProcessAdditionalDataAsync(result, request, cancellationToken).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Looks up one component id. ExactMatch and the include list go with the request, and
        /// TotalFound ends up equal to the number of components returned, for example 2 components
        /// give TotalFound 2.
        /// </summary>
        protected async Task<Contracts.Dto.PartsResult> GetByIdAsync(PartsRequest request, CancellationToken cancellationToken)
        {
            var list = await SyncToAsync(Client.GetComponentsById, new RequestComponentsByIdForMelnotro
            {
                ManufacturerComponentIds = new List<long> { long.Parse(request.Descriptor.Id) },
                ExactMatch = request.Exact,
                Include = GetInclude(request.Options),
                Metadata = request.Metadata.ToMetadataLine()
            }, cancellationToken).ConfigureAwait(false);
            const int partIndex = 0;
            return new Contracts.Dto.PartsResult
            {
                ManufacturerParts = list.Count > 0
                    ? list.Select(ToDto).Cast<Contracts.Dto.ManufacturerPart>().ToList()
                    : new List<Contracts.Dto.ManufacturerPart>(0),
                TotalFound = list.Count - partIndex,
            };
        }        

        /// <summary>
        /// Sends the descriptor as the only query item. The client returns one inner list per query
        /// item, so index 0 holds this descriptor's matches. An empty outer list gives no parts and
        /// TotalFound 0.
        /// </summary>
        protected async Task<Contracts.Dto.PartsResult> GetByMpnAsync(PartsRequest request, CancellationToken cancellationToken)
        {
            var list = await SyncToAsync(req => Client.GetComponents(req, false)
                , new RequestMultipleManufacturerComponentsByPartNumberForMelnotro
                {
                    QueryItems = new List<ManufacturerComponentByPartNumberQueryItem> { FromDto(request.Descriptor) },
                    Limit = GetPartsLimit,
                    ExactMatch = request.Exact,
                    Include = GetInclude(request.Options),
                    Metadata = request.Metadata.ToMetadataLine(),
                    FilterMode = null,
                }, cancellationToken).ConfigureAwait(false);
            const int partIndex = 0;
            return new Contracts.Dto.PartsResult
            {
                ManufacturerParts = list.Count > partIndex && list[partIndex].Count > 0
                    ? list[partIndex].Select(ToDto).Cast<Contracts.Dto.ManufacturerPart>().ToList()
                    : new List<Contracts.Dto.ManufacturerPart>(),
                TotalFound = list.Count > partIndex ? list[partIndex].Count : 0,
            };
        }

        /// <summary>
        /// A new executor is built per call. It captures the request metadata and the client, and
        /// then handles all descriptors of the batch.
        /// </summary>
        protected async Task<BatchPartsResult> GetByIdBatchAsync(BatchPartsRequest request, CancellationToken cancellationToken)
        {
            var executor = new GetIdBatchExecutor(request, Client);

            var result = await executor.RunAsync(request.Descriptors, cancellationToken).ConfigureAwait(false);

            return new BatchPartsResult { Results = result };
        }

        /// <summary>
        /// Same pattern as the id batch. The executor also captures the include list built from the
        /// request options, and it always sends ExactMatch true regardless of the request.
        /// </summary>
        protected async Task<BatchPartsResult> GetByMpnBatchAsync(BatchPartsRequest request, CancellationToken cancellationToken)
        {
            var executor = new GetMpnBatchExecutor(request, Client);
            var result = await executor.RunAsync(request.Descriptors, cancellationToken).ConfigureAwait(false);

            return new BatchPartsResult { Results = result };
        }

        /// <summary>
        /// Keyword search. Limit is GetPartsLimit + 1 because the server's first component is
        /// reported as SearchSuggestion and skipped from the parts. With 101 components returned,
        /// the caller gets 100 parts plus the first part number as the suggestion. TotalFound is
        /// the server's Total, not the list length. An empty response gives an empty list and a
        /// null suggestion.
        /// </summary>
        public async Task<SearchResult> SearchAsync(SearchRequest request, CancellationToken cancellationToken)
        {
            var response = await SyncToAsync(Client.SearchComponents, new RequestComponentsForMelnotroByName
            {
                Names = request.KeyWords,
                Limit = GetPartsLimit + 1,
                Offset = request.Offset,
                Include = GetInclude(request.Options, request.FacetsSearchMode, request.AllowShadowComponents),
                Metadata = request.Metadata.ToMetadataLine(),
                AllowShadowComponents = request.AllowShadowComponents,
                FilterMode = null,
                Subject = request.Subjects == PartSubjects.Power ? "Power" : null,
            }, cancellationToken).ConfigureAwait(false);

            // Number of leading components to skip. Only the first component is used for
            // SearchSuggestion, so raising this value would drop further components without
            // reporting them anywhere.
            int suggestionPartIndex = 1;
            var searchResult = new SearchResult
            {
                ManufacturerParts = response.ManufacturerComponents.Skip(suggestionPartIndex).Select(ToDto).Cast<Contracts.Dto.ManufacturerPart>().ToList(),
                TotalFound = response.Total,
                SearchSuggestion = response.ManufacturerComponents.FirstOrDefault()?.ManufacturerPartNumber
            };

            await ProcessAdditionalDataAsync(searchResult, request, cancellationToken).ConfigureAwait(false);

            return searchResult;
        }

        /// <summary>
        /// Search with facets. The request is cast to FacetedSearchRequest only to read attribute
        /// selections, so a plain SearchRequest sends an empty selection list. FilterMode comes
        /// from GetMelnotroFilterMode, whereas the other searches send null. A null server response
        /// maps to EmptyResult, whose collections are empty rather than null.
        /// </summary>
        public async Task<FacetedSearchResult> FacetedSearchAsync(SearchRequest request, CancellationToken cancellationToken)
        {
            FacetedSearchResult mapper(ResponseManufacturerComponentsByFacetedSearchForMelnotroEx response)
            {
                if (response == null)
                {
                    return EmptyResult();
                }

                var searchResult = new FacetedSearchResult
                {
                    ManufacturerParts = response.ManufacturerComponents.Select(ToDto).Cast<Contracts.Dto.ManufacturerPart>().ToList(),
                    TotalFound = response.Total,
                    AttributeFilters = ToDto(response.AttributeFilters, response.ManufacturerFilters, response.CategoryFilters),
                    ParameterGroups = ToDto(response.AttributeGroups),
                    CategoriesCounts = GetCategoriesCounts(response.CategoryFilters),
                };

                return searchResult;
            }

            var serverResponse = await SyncToAsync(Client.SearchByFeatures, new RequestComponentsByFeaturesForMelnotro
            {
                Offset = request.Offset,
                Limit = GetPartsLimit,
                Names = request.KeyWords,
                Include = GetInclude(request.Options, request.FacetsSearchMode, request.AllowShadowComponents),
                Selections = GetSelectedFilters(request as FacetedSearchRequest),
                Categories = request.Categories != null ? new List<int>(request.Categories) : null,
                Metadata = request.Metadata.ToMetadataLine(),
                AllowShadowComponents = request.AllowShadowComponents,
                SortBy = request.Sort,
                SortOrder = request.SortOrder,
                Subject = request.Subjects == PartSubjects.Power ? "Power" : null,
                FilterMode = GetMelnotroFilterMode(request),
            }, cancellationToken).ConfigureAwait(false);

            var result = mapper(serverResponse);

            await ProcessAdditionalDataAsync(result, request, cancellationToken).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// The whole conversion runs inside the worker lambda, so mapping errors surface through
        /// the returned task. The request Id must parse as a long, and a null Confidence becomes 0.
        /// </summary>
        public Task<AlternativesResult> GetAlternativesAsync(AlternativesRequest request, CancellationToken cancellationToken)
        {
            return SyncToAsync(requestToExecute =>
            {
                var list = Client.GetAlternatives(requestToExecute, false);

                var searchResult = new AlternativesResult
                {
                    AlternativeParts = ToDto(list)
                };

                return searchResult;
            }, new ManufacturerComponentByIdWithLimit
            {
                ManufacturerComponentId = long.Parse(request.Id),
                Limit = GetPartsLimit,
                Metadata = request.Metadata.ToMetadataLine(),
                FilterMode = null,
            }, cancellationToken);
        }

        /// <summary>
        /// The query text is passed through unchanged, with a fixed limit of 100 suggestions.
        /// </summary>
        public Task<SuggestionsResult> GetSuggestionsAsync(SuggestionsRequest request, CancellationToken cancellationToken)
        {
            return SyncToAsync(requestToExecute =>
                {
                    var list = Client.GetPartNumberSuggestions(requestToExecute);

                    var result = new SuggestionsResult
                    {
                        Suggestions = ToDto(list)
                    };

                    return result;
                }, new Request
                {
                    Name = request.Query,
                    Limit = 100,
                    Metadata = request.Metadata.ToMetadataLine(),
                    FilterMode = null,
                }, cancellationToken
            );
        }

        /// <summary>
        /// Builds a two-level tree. Both the name and the Id of each node are the server's
        /// ChildName. A category without subcategories gets null ChildCategories, not an empty
        /// list.
        /// </summary>
        public Task<CategoriesTree> GetCategoriesAsync(CancellationToken cancellationToken)
        {
            return SyncToAsync(requestToExecute =>
            {
                var categories = Client.GetComponentsCategories(requestToExecute);

                var categoryInfo = categories.Select(
                        item => new CategoryInfo(item.ChildName)
                        {
                            Id = item.ChildName,
                            ChildCategories = item.Categories != null
                                ? item.Categories.Select(session => new CategoryInfo(session.ChildName) { Id = session.ChildName }).ToList()
                                : null
                        })
                    .ToList();

                return new CategoriesTree
                {
                    Categories = categoryInfo,
                };
            }, new RequestComponentsCategories(), cancellationToken);
        }

        /// <summary>
        /// A null or empty id turns the live session off on the client; any other value turns it on
        /// with that id.
        /// </summary>
        public void SetLiveSession(string liveSessionId)
        {
            if (string.IsNullOrEmpty(liveSessionId))
            {
                Client.DisableLiveSession();
            }
            else
            {
                Client.EnableLiveSession(liveSessionId);
            }
        }

        /// <summary>
        /// Attaches supplier links to the parts of a single result. It does nothing unless the
        /// options include supplier parts, and then the links come from a
        /// GetSupplierLinksBatchExecutor built from the request and the current preference. When
        /// two parts share an id, only the first one receives the links, and the other then falls
        /// through to the empty-list step.
        /// </summary>
        protected async Task ProcessAdditionalDataAsync(Contracts.Dto.PartsResult source, RequestBase request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (!request.Options.HasIncludeSupplierParts())
            {
                return;
            }

            var ids = source.ManufacturerParts.Select(item => item.Id);
            var executor = new GetSupplierLinksBatchExecutor(request, GetPreference(), Client);
            var supplierItems = await executor.RunAsync(ids, cancellationToken).ConfigureAwait(false);

            foreach (var supplierItemPair in supplierItems)
            {
                var partId = supplierItemPair.Key;
                source.ManufacturerParts.First(item => item.Id == partId).SupplierLinks = supplierItemPair.Value;
            }

            // After this loop, every part of a request that asked for supplier parts has a
            // non-null list. A null list therefore means the links were not requested, and an
            // empty list means none were found.
            foreach (var manufacturerPart in source.ManufacturerParts)
            {
                // SupplierLink could be "null" after convertion which means it wasn't requested and cannot be "empty"
                if (manufacturerPart.SupplierLinks == null)
                {
                    manufacturerPart.SupplierLinks = new List<Contracts.Dto.SupplierPart>();
                }
            }
        }

        /// <summary>
        /// Batch version of the step above. It works on the flattened parts of all descriptors, and
        /// every part with a matching id receives the same link list instance. Cancellation is
        /// checked again for each returned id.
        /// </summary>
        protected async Task ProcessAdditionalDataAsync(Contracts.PartSearch.Dto.Batch.BatchPartsResult source, RequestBase request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (!request.Options.HasIncludeSupplierParts())
            {
                return;
            }

            // Materialized once so that the assignment loop and the final null check act on the
            // same part objects.
            var manufacturerParts = source.FlattenAllManufacturerParts().ToList();
            var ids = manufacturerParts.Select(item => item.Id);
            var executor = new GetSupplierLinksBatchExecutor(request, GetPreference(), Client);
            var supplierItems = await executor.RunAsync(ids, cancellationToken).ConfigureAwait(false);

            foreach (var supplierItemPair in supplierItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                foreach (var part in manufacturerParts.Where(item => item.Id == supplierItemPair.Key))
                {
                    part.SupplierLinks = supplierItemPair.Value;
                }
            }

            foreach (var manufacturerPart in manufacturerParts)
            {
                // SupplierLink could be "null" after convertion which means it wasn't requested and cannot be "empty"
                if (manufacturerPart.SupplierLinks == null)
                {
                    manufacturerPart.SupplierLinks = new List<Contracts.Dto.SupplierPart>();
                }
            }
        }

        /// <summary>
        /// A null sequence maps to an empty sequence, so callers can enumerate the result without a
        /// null check.
        /// </summary>
        private static IEnumerable<Contracts.Dto.MelnotroManufacturerPart> ToDto(IEnumerable<MelnotroManufacturerComponent> manufacturerComponents)
        {
            return manufacturerComponents?.Select(ToDto) ?? Enumerable.Empty<Contracts.Dto.MelnotroManufacturerPart>();
        }

        /// <summary>
        /// Maps one component. The numeric id becomes a string, and the description has its
        /// whitespace normalized with the flag true. ContentVaultItemGuid is the first entry of
        /// MelnotroIds, or null when there is none. SupplierLinks stays null here and is filled
        /// later by ProcessAdditionalDataAsync or by the SPN paths.
        /// </summary>
        private static Contracts.Dto.MelnotroManufacturerPart ToDto(MelnotroManufacturerComponent manufacturerComponent)
        {
            return new Contracts.Dto.MelnotroManufacturerPart
            {
                ProviderInfo = PartProviderInfo,
                Id = manufacturerComponent.ManufacturerComponentId.ToString(),
                Manufacturer = manufacturerComponent.ManufacturerName,
                PartNumber = manufacturerComponent.ManufacturerPartNumber,
                Description = manufacturerComponent.Description.NormalizeWhitespaces(true),
                Category = GetCategory(manufacturerComponent.Categories),
                IsRoHSCompliant = manufacturerComponent.RoHSCompliant,
                ImageUrl = manufacturerComponent.ManufacturerPartImageURL,
                DatasheetUrls = GetDatasheets(manufacturerComponent),
                DetailsUrl = manufacturerComponent.ManufacturerPartURL,
                Parameters = GetParameters(manufacturerComponent),
                ContentVaultItemGuid = manufacturerComponent.MelnotroIds?.FirstOrDefault(),
                LifecycleStatusId = ToDto(manufacturerComponent.LifeCycleStatusId),
                ManufacturerAliases = manufacturerComponent.ManufacturerNameAlias,
                Packaging = manufacturerComponent.Packaging,
                SupplierPartsCount = manufacturerComponent.SKUCount,
            };
        }

        /// <summary>
        /// Upcasts to the base part type so the list fits PartsResult.ManufacturerParts.
        /// </summary>
        private static IList<Contracts.Dto.ManufacturerPart> ToManufacturerPartList(IEnumerable<Contracts.Dto.MelnotroManufacturerPart> source)
        {
            return source.Cast<Contracts.Dto.ManufacturerPart>().ToList();
        }

        /// <summary>
        /// Returns an empty list when the component or its datasheet list is null, never null.
        /// </summary>
        private static IList<string> GetDatasheets(MelnotroManufacturerComponent component)
        {
            return component?.DatasheetURLs?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Precondition: a non-null list has at least one entry. Only the last entry is used. For
        /// "All Categories &gt; Passives &gt; Resistors", the text after the last "&gt;" is "
        /// Resistors", and TrimStart gives "Resistors". With no separator the index is -1, so the
        /// whole entry is kept, and the same holds when the separator is the first character.
        /// </summary>
        private static Contracts.Dto.Categories.CategoryInfo GetCategory(IList<string> categories)
        {
            if (categories == null)
            {
                return null;
            }

            string lastCategory = categories[categories.Count - 1]; // always contains 'All Categories' value

            var index = lastCategory.LastIndexOf(ServerCategoriesPathSeparator, StringComparison.InvariantCulture); // sample of value "All Categories > Category 1 > Category 2"
            if (index > 0)
            {
                lastCategory = lastCategory.Substring(index + 1).TrimStart();
            }

            return new Contracts.Dto.Categories.CategoryInfo(lastCategory);
        }

        /// <summary>
        /// The server number is cast straight to the enum with no range check, so a number the enum
        /// does not name passes through as an unnamed value. Null maps to None.
        /// </summary>
        private static Contracts.Dto.ManufacturerLifecycleStatusId ToDto(int? itemLifeCycleStatusId)
        {
            return itemLifeCycleStatusId.HasValue
                ? (Contracts.Dto.ManufacturerLifecycleStatusId)itemLifeCycleStatusId.Value
                : Contracts.Dto.ManufacturerLifecycleStatusId.None;
        }

        /// <summary>
        /// Returns null, not an empty list, when the component or its parameter list is null.
        /// Multiple values are joined with commas, for example ["10k","1%"] becomes "10k,1%", and a
        /// null value list becomes an empty string before whitespace is normalized with the flag
        /// false.
        /// </summary>
        private static IList<Contracts.Dto.Parameter> GetParameters(MelnotroManufacturerComponent component)
        {
            if (component == null)
            {
                return null;
            }

            var parameters = component.NormalisedParametricParameter;

            if (parameters == null)
            {
                return null;
            }

            return parameters.Select(t => new Contracts.Dto.Parameter(t.ParameterName, (t.ParameterValue != null ? string.Join(",", t.ParameterValue) : string.Empty).NormalizeWhitespaces(false), t.ParameterUnit)).ToList();
        }

        private static IList<Contracts.Dto.Alternatives.AlternativePart> ToDto(IEnumerable<AlternativeManufacturerComponent> alternatives)
        {
            return alternatives.Select(item => new Contracts.Dto.Alternatives.AlternativePart
            {
                Id = item.ManufacturerComponentId.ToString(),
                Manufacturer = item.ManufacturerName,
                PartNumber = item.ManufacturerPartNumber,
                Description = item.Description,
                DetailsUrl = item.ManufacturerPartURL,
                ImageUrl = item.ManufacturerPartImageURL,
                ConfidenceRate = item.Confidence ?? 0d
            }).ToList();
        }

        /// <summary>
        /// Returns null only when all three inputs are null. Otherwise the order is categories,
        /// then attributes, then manufacturers, with null inputs skipped.
        /// </summary>
        private static List<Contracts.Dto.AttrbiuteFilters.AttributeFilter> ToDto(IEnumerable<AttributeFilter> attributeFilters, IEnumerable<AttributeFilter> manufacturerFilters, IEnumerable<AttributeFilter> categoryFilters)
        {
            if (attributeFilters == null && manufacturerFilters == null && categoryFilters == null)
            {
                return null;
            }

            // Worked cases: categories [C], attributes null, manufacturers [M] gives [C, M].
            // Categories and attributes null, manufacturers [M] gives (null ?? null), so the outer
            // ?? falls back to [M].
            var sourceItems = (categoryFilters?.Concat(attributeFilters ?? Enumerable.Empty<AttributeFilter>()) ?? attributeFilters)?.Concat(
                manufacturerFilters ?? Enumerable.Empty<AttributeFilter>()) ?? manufacturerFilters;

            return sourceItems.Select(ToDto).ToList();
        }

        /// <summary>
        /// Copies the server filter. A filter with a null or empty Id gets _Category or
        /// _Manufacturer according to its Kind, and a filter of any other kind keeps its missing
        /// Id. Values must be non-null because they are enumerated directly.
        /// </summary>
        private static Contracts.Dto.AttrbiuteFilters.AttributeFilter ToDto(AttributeFilter item)
        {
            var result = new Contracts.Dto.AttrbiuteFilters.AttributeFilter
            {
                Id = item.Id,
                Name = item.Name,
                Values = item.Values.Select(ToDto).ToList(),
                IsMostRelevant = item.IsMostRelevant,
                IsRange = item.SupportRange,
            };

            if (string.IsNullOrEmpty(result.Id))
            {
                if (item.Kind == ServerFilterKindCategory)
                {
                    result.Id = SpecialIdCategory;
                }
                else if (item.Kind == ServerFilterKindManufacturer)
                {
                    result.Id = SpecialIdManufacturer;
                }
            }

            return result;
        }

        private static Contracts.Dto.AttrbiuteFilters.AttributeFilterValue ToDto(AttributeFilterValue source)
        {
            var result = new Contracts.Dto.AttrbiuteFilters.AttributeFilterValue
            {
                Id = source.Id,
                Value = source.Value,
                Count = source.Count,
                RealValue = source.RealValue
            };

            return result;
        }

        /// <summary>
        /// Maps each attribute group name to its attribute names. The helper skips duplicate names,
        /// and a null source gives null.
        /// </summary>
        private static IDictionary<string, IList<string>> ToDto(IEnumerable<AttributeGroup> source)
        {
            return source?.ToDictionarySkipDuplicates(item => item.Name, item => (IList<string>)item.AttributeNames);
        }

        /// <summary>
        /// A range selection is sent as InRange with exactly two values, start then end. Any other
        /// selection is sent as Equals with the ids of the checked values, not their display text.
        /// </summary>
        private static SelectedAttributeFilter FromDto(Contracts.Dto.AttrbiuteFilters.SelectedAttributeFilter source)
        {
            var attributeValuesSet = source.ValuesSet;
            if (attributeValuesSet.IsRangeSelected)
            {
                return new SelectedAttributeFilter
                {
                    Id = source.Id,
                    FilterType = FilterType.InRange.ToString(),
                    Values = new List<string>
                    {
                        attributeValuesSet.RangeStart, attributeValuesSet.RangeEnd
                    }
                };
            }

            return new SelectedAttributeFilter
            {
                Id = source.Id,
                FilterType = FilterType.Equals.ToString(),
                Values = attributeValuesSet.CheckedValues.Select(item => item.Id).ToList()
            };
        }

        /// <summary>
        /// Reads only the first category filter and maps value id to count. Value ids must be
        /// unique, since ToDictionary throws on a duplicate key. A null or empty filter list gives
        /// null.
        /// </summary>
        private static IDictionary<string, int> GetCategoriesCounts(IEnumerable<AttributeFilter> categoriesFilters)
        {
            var filter = categoriesFilters?.FirstOrDefault();
            return filter?.Values.ToDictionary(value => value.Id, value => value.Count);
        }

        /// <summary>
        /// Only the member names matter, because FromDto sends them through ToString.
        /// </summary>
        private enum FilterType
        {
            Equals = 0,
            InRange = 1
        }

        private static IList<Contracts.Dto.Suggestions.Suggestion> ToDto(IEnumerable<PartNumberSuggestion> partNumberSuggestions)
        {
            return partNumberSuggestions.Select(item => new Contracts.Dto.Suggestions.Suggestion
            {
                Id = item.ManufacturerComponentId.ToString(),
                Manufacturer = item.ManufacturerName,
                PartNumber = item.ManufacturerPartNumber
            }).ToList();
        }

        /// <summary>
        /// Used for supplier-part-number lookups, where each result pair carries one supplier
        /// component. When the options do not include supplier parts, FilterSupplierParts returns
        /// null and the part keeps null links.
        /// </summary>
        private static IList<Contracts.Dto.ManufacturerPart> ToDto(IEnumerable<ComponentManufactureSupplierPair> supplySerachResults, ISet<string> options, AlnevioPreference preference)
        {
            var list = new List<Contracts.Dto.ManufacturerPart>();
            foreach (var supplierResult in supplySerachResults)
            {
                var part = ToDto(supplierResult.ManufacturerComponent);
                part.ProviderInfo = PartProviderInfo;
                part.SupplierLinks = FilterSupplierParts(new[] { supplierResult.SupplierComponent }, options, preference);
                list.Add(part);
            }

            return list;
        }

        /// <summary>
        /// A null source stays null, so the DTO shows no packaging rather than an empty list.
        /// </summary>
        private static List<string> GetPackaging(IEnumerable<string> source)
        {
            return source?.ToList();
        }

        /// <summary>
        /// Takes the quantity of the first stock item only, converted with Convert.ToInt32. Later
        /// locations are ignored, and a null or empty list gives 0.
        /// </summary>
        private static int GetQuantity(IReadOnlyList<StockItem> supplierComponentStockItems)
        {
            return supplierComponentStockItems == null || supplierComponentStockItems.Count == 0 ? 0 : Convert.ToInt32(supplierComponentStockItems[0].Quantity);
        }

        private static PriceBreak ToDto(CurrentPriceBreak priceBreak)
        {
            return new PriceBreak
            {
                Quantity = priceBreak.MinQuantity,
                Price = priceBreak.UnitPrice,
                Location = priceBreak.LocationName,
                Currency = priceBreak.CurrencyName
            };
        }

        private static Stock ToDto(StockItem stockItem)
        {
            return new Stock
            {
                Location = stockItem.LocationName,
                Quantity = stockItem.Quantity,
                LeadTime = stockItem.LeadTime,
                ValidDate = stockItem.ValidDate
            };
        }

        private static Contracts.Dto.Suppliers.Supplier ToDto(global::Melnotro.Alnevio.Dto.Supplier supplier)
        {
            return new Contracts.Dto.Suppliers.Supplier
            {
                Id = supplier.SupId.ToString(),
                Name = supplier.SupName,
                IsPreferred = supplier.IsPreferred,
                Aliases = supplier.Aliases
            };
        }

        private static ManufacturerComponentByPartNumberQueryItem FromDto(Contracts.Dto.PartDescriptor source)
        {
            return new ManufacturerComponentByPartNumberQueryItem
            {
                ManufacturerName = source.Manufacturer,
                ManufacturerPartNumber = source.PartNumber
            };
        }

        private static ManufacturerComponentBySupplierPartNumberQueryItem FromDto(Contracts.Dto.SupplierPartDescriptor source)
        {
            return new ManufacturerComponentBySupplierPartNumberQueryItem
            {
                SupplierName = source.SupplierName,
                SupplierPartNumber = source.SupplierPartNumber
            };
        }        

        /// <summary>
        /// Translates option names into server include tokens. For example, options
        /// {IncludeManufactureParameters, IncludeSupplierStocks} with RelevantOnly give ["techs",
        /// "stocks", "relevant-facets-only"]. A null facetsSearchMode adds no facet token. The
        /// options set must be non-null.
        /// </summary>
        private static List<string> GetInclude(ISet<string> options, FacetsSearchMode? facetsSearchMode = null, bool allowShadowComponents = false)
        {
            var include = new List<string>();

            if (options.Contains("IncludeManufactureDocuments"))
            {
                include.Add("datasheets");
            }

            if (options.Contains("IncludeManufactureParameters"))
            {
                include.Add("techs");
            }

            if (options.Contains("IncludeSupplierPrices"))
            {
                include.Add("prices");
            }

            if (options.Contains("IncludeSupplierStocks"))
            {
                include.Add("stocks");
            }

            if (options.Contains("IncludeDirectAPIResult"))
            {
                include.Add("DirectAPIResult");
            }

            // Shadow components are requested when either the option or the argument asks for
            // them. GetSupplierLinksBatchExecutor always passes true.
            if (options.Contains("AllowShadowComponent") || allowShadowComponents)
            {
                include.Add("AllowShadowComponent");
            }

            if (facetsSearchMode == FacetsSearchMode.NoFacets)
            {
                include.Add("no-facets");
            }
            else if (facetsSearchMode == FacetsSearchMode.RelevantOnly)
            {
                include.Add("relevant-facets-only");
            }
            else if (facetsSearchMode == FacetsSearchMode.FullOnly)
            {
                include.Add("full-facets-only");
            }

            return include;
        }

        /// <summary>
        /// Empty names never match. Names that are equal ignoring case match directly. Otherwise
        /// the alias table from AlnevioSettings is checked in both directions, so a name listed
        /// among the other name's aliases counts as equal. Key lookup follows the dictionary's own
        /// comparer, while alias lists compare ignoring case.
        /// </summary>
        private static bool IsSupplierNamesEqual(string first, string second)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
            {
                return false;
            }

            if (first.Equals(second, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var aliases = AlnevioSettings.AllSupplierAliases;

            if (aliases == null)
            {
                return false;
            }

            if (aliases.TryGetValue(second, out var secondAliases) && secondAliases.Contains(first, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }
            
            if (aliases.TryGetValue(first, out var firstAliases) && firstAliases.Contains(second, StringComparer.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs a blocking client call on a task created by Task.Factory.StartNew. The token is
        /// checked before starting and is passed to StartNew, so it can keep the task from starting
        /// but does not interrupt a call that is already running. Only AlnevioRequestException is
        /// wrapped in InvalidRequestException, and all other exceptions propagate unchanged.
        /// </summary>
        private static async Task<TResult> SyncToAsync<TRequest, TResult>(Func<TRequest, TResult> requestMethod, TRequest parameter, CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                var result = await Task<TResult>.Factory.StartNew(() => requestMethod(parameter), cancellationToken).ConfigureAwait(false);
                return result;
            }
            catch (AlnevioRequestException exception)
            {
                throw new InvalidRequestException(exception.Message, exception);
            }
        }

        /// <summary>
        /// A null request, which happens when the search request is not a FacetedSearchRequest, or
        /// null filters give an empty list. Special ids are removed because the server receives
        /// them through other fields.
        /// </summary>
        private static List<SelectedAttributeFilter> GetSelectedFilters(FacetedSearchRequest request)
        {
            return request?.AttributeFilters?.Where(item => !IsSpecialId(item.Id)).Select(FromDto).ToList() ?? new List<SelectedAttributeFilter>();
        }

        private static bool IsSpecialId(string attributeFilterId)
        {
            return attributeFilterId == SpecialIdManufacturer || attributeFilterId == SpecialIdCategory || attributeFilterId == SpecialIdInStock ||
                   attributeFilterId == SpecialIdHasModel || attributeFilterId == SpecialIdRoHS;
        }

        private static List<long> GetSelectedManufacturerIds(FacetedSearchRequest request)
        {
            var manufacturerIdsFilter = request?.AttributeFilters?.FirstOrDefault(item => item.Id == SpecialIdManufacturer);

            return manufacturerIdsFilter?.ValuesSet.CheckedValues.Select(item => long.Parse(item.Id)).ToList();
        }

        /// <summary>
        /// Finds the first filter with the given id and takes its first checked value. A missing
        /// filter, a missing value or text other than yes or no gives null.
        /// </summary>
        private static bool? ParseSpecialIdValue(FacetedSearchRequest request, string specialId)
        {
            var value = request?.AttributeFilters?.FirstOrDefault(item => item.Id == specialId)?.ValuesSet.CheckedValues.FirstOrDefault()?.Value?.ToLowerInvariant();

            switch (value)
            {
                case TrueValue:
                    return true;
                case FalseValue:
                    return false;
                default:
                    return null;
            }
        }

        private static List<int> GetSelectedCategoryIds(SearchRequest request)
        {
            return request.Categories?.ToList() ?? new List<int>();
        }

        /// <summary>
        /// Precedence: the only-with-models option gives HasAtLeastOneModel. Otherwise a faceted
        /// _HasModel value of yes gives HasAtLeastOneModel and no gives None. Everything else gives
        /// All, for example a faceted request with no _HasModel filter.
        /// </summary>
        private static MelnotroFilterMode GetMelnotroFilterMode(RequestBase request)
        {
            const bool PreferredState = true;

            if (Contracts.PartSearch.Dto.Options.HasOnlyWithModels(request.Options))
            {
                return MelnotroFilterMode.HasAtLeastOneModel;
            }

            if (request is FacetedSearchRequest facetedSearchRequest)
            {
                var includeOnlyWithModelsSpecialIdValue = ParseSpecialIdValue(facetedSearchRequest, SpecialIdHasModel);

                if (includeOnlyWithModelsSpecialIdValue.HasValue)
                {
                    if (includeOnlyWithModelsSpecialIdValue.Value == PreferredState)
                    {
                        return MelnotroFilterMode.HasAtLeastOneModel;
                    }
                    else
                    {
                        return MelnotroFilterMode.None;
                    }
                }
            }

            return MelnotroFilterMode.All;
        }

        /// <summary>
        /// Returned for a null faceted response. Callers get empty collections instead of null.
        /// </summary>
        private static FacetedSearchResult EmptyResult()
        {
            return new FacetedSearchResult()
            {
                TotalFound = 0,
                ManufacturerParts = new List<Contracts.Dto.ManufacturerPart>(0),
                AttributeFilters = new List<Contracts.Dto.AttrbiuteFilters.AttributeFilter>(0),
                ParameterGroups = new Dictionary<string, IList<string>>(0),
                CategoriesCounts = new Dictionary<string, int>(0)
            };
        }

        private static List<long> GetSelectedSupplierIds(AlnevioPreference preference)
        {
            return preference.SelectedSuppliers.Select(s => s.SupId).ToList();
        }

        /// <summary>
        /// Returns null when the source is null or the options lack supplier parts. Otherwise it
        /// maps every item, and no item is dropped.
        /// </summary>
        private static List<Contracts.Dto.SupplierPart> FilterSupplierParts(IEnumerable<MelnotroSupplierComponent> source, ISet<string> options, AlnevioPreference preference)
        {
            if (source == null || !options.HasIncludeSupplierParts())
            {
                return null;
            }

            return source.Select(item => ToDto(item, options, preference)).ToList();
        }

        /// <summary>
        /// Base fields are always set. Prices are added only when the options ask for them and one
        /// of the component's currencies is enabled in the preference; without such a currency,
        /// PriceBreaks and Currency stay unset. Stocks are added only when asked for and the stock
        /// list is non-null.
        /// </summary>
        private static Contracts.Dto.SupplierPart ToDto(MelnotroSupplierComponent supplierComponent, ISet<string> options, AlnevioPreference preference)
        {
            var result = new Contracts.Dto.SupplierPart
            {
                SupplierName = supplierComponent.SupplierName,
                SupplierPartNumber = supplierComponent.SupplierPartNumber,
                SupplierUrl = supplierComponent.DetailUrl,
                LastUpdatedAt = supplierComponent.LastUpdated,
                LastUpdated = supplierComponent.LastUpdated.ConvertDate(),
                Packaging = GetPackaging(supplierComponent.Packaging),
                AvailableQuantity = GetQuantity(supplierComponent.StockItems),
            };

            // Lazy so that the preferred locations are computed at most once, and only when prices
            // or stocks are requested, with both sharing the same list.
            var preferedLocations = new Lazy<List<string>>(() => GetPreferedLocations(supplierComponent, preference)?.ToList());

            if (options.HasIncludeSupplierPrices())
            {
                var preferedCurrency = GetPreferedCurrency(supplierComponent, preference);

                if (preferedCurrency != null)
                {
                    var prices = GetPrices(supplierComponent, preferedCurrency, preferedLocations.Value, out var currency);
                    if (prices != null)
                    {
                        result.Currency = currency;
                        result.PriceBreaks = prices;
                    }
                }
            }

            if (options.HasIncludeSupplierStocks())
            {
                var stockItems = GetStockItems(supplierComponent, preferedLocations.Value);
                if (stockItems != null)
                {
                    result.Stocks = stockItems;
                }
            }

            return result;
        }

        /// <summary>
        /// No stock items gives null. Exactly one stock item gives its location as is, even when
        /// the name is empty. With more items, the non-empty names are ordered by the user's
        /// ordered locations through AlnevioSupplierLocation.
        /// </summary>
        private static IEnumerable<string> GetPreferedLocations(MelnotroSupplierComponent supplierComponent, AlnevioPreference preference)
        {
            if (supplierComponent.StockItems == null || !supplierComponent.StockItems.Any())
            {
                return null;
            }

            if (supplierComponent.StockItems.Count == 1)
            {
                return new List<string>() { supplierComponent.StockItems.First().LocationName };
            }

            return AlnevioSupplierLocation.GetSupplierLocationsOrderByUserPreferences(supplierComponent.StockItems.Where(l => !string.IsNullOrEmpty(l.LocationName)).Select(l => l.LocationName).ToList(), preference.OrderedLocations);
        }

        /// <summary>
        /// First, the first preferred location that has any price breaks wins, and all of its
        /// breaks are returned in any currency, with the currency of the first break. Otherwise the
        /// location of the first break is used, narrowed to the preferred currency and widened back
        /// to all currencies there if nothing matches.
        /// </summary>
        private static IList<Contracts.Dto.PriceBreak> GetPrices(MelnotroSupplierComponent supplierComponent, string preferedCurrency, IEnumerable<string> preferedLocations, out string currency)
        {
            currency = string.Empty;
            IList<CurrentPriceBreak> prices = null;

            if (supplierComponent.PriceBreaks == null || !supplierComponent.PriceBreaks.Any())
            {
                return null;
            }

            if (preferedLocations != null)
            {
                foreach (var prefLocation in preferedLocations)
                {
                    prices = supplierComponent.PriceBreaks.Where(p => p.LocationName.Equals(prefLocation, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (prices.Any())
                    {
                        currency = prices.First().CurrencyName;
                        return prices.Select(ToDto).ToList();
                    }
                }
            }

            // Worked case: breaks USD at US and EUR at EU with no preferred location.
            // priceLocation is US, and a preferred currency of EUR matches nothing there, so the
            // fallback returns the US break in USD.
            var priceLocation = supplierComponent.PriceBreaks.First().LocationName;

            if (!string.IsNullOrEmpty(preferedCurrency))
            {
                prices = supplierComponent.PriceBreaks.Where(p => string.Equals(p.CurrencyName, preferedCurrency, StringComparison.OrdinalIgnoreCase) && string.Equals(priceLocation, p.LocationName, StringComparison.OrdinalIgnoreCase)).ToList();
            }

            if (prices == null || !prices.Any())
            {
                prices = supplierComponent.PriceBreaks.Where(p => string.Equals(priceLocation, p.LocationName, StringComparison.OrdinalIgnoreCase)).ToList();
            }

            if (prices.Any())
            {
                currency = prices.First().CurrencyName;
            }

            return prices.Select(ToDto).ToList();
        }

        /// <summary>
        /// Returns the stock items of the first preferred location that has any, compared ignoring
        /// case. With no preferred locations, or no match, all stock items are returned.
        /// </summary>
        private static IList<Contracts.Dto.Stock> GetStockItems(MelnotroSupplierComponent supplierComponent, IEnumerable<string> preferedLocations)
        {
            if (supplierComponent.StockItems == null)
            {
                return null;
            }

            if (preferedLocations != null)
            {
                foreach (var prefLocation in preferedLocations)
                {
                    var stockItems = supplierComponent.StockItems.Where(s => string.Equals(s.LocationName, prefLocation, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (stockItems.Any())
                    {
                        return stockItems.Select(ToDto).ToList();
                    }
                }
            }

            return supplierComponent.StockItems.Select(ToDto).ToList();
        }

        /// <summary>
        /// Joins the component's currencies with the preference's ordered currencies, lowercasing
        /// both sides, keeps only enabled entries and returns the component's spelling of the
        /// lowest Order. For example, breaks in "usd" and "EUR" with EUR as order 1 and USD as
        /// order 2 give "EUR". No match gives null.
        /// </summary>
        private static string GetPreferedCurrency(MelnotroSupplierComponent supplierComponent, AlnevioPreference preference)
        {
            if (supplierComponent.PriceBreaks == null)
            {
                return null;
            }

            return (from alnevioPrice in supplierComponent.PriceBreaks
                    join prefPrice in preference.OrderedCurrencies on alnevioPrice.CurrencyName.ToLower() equals prefPrice.CurrencyCode.ToLower()
                    where prefPrice.Enabled
                    orderby prefPrice.Order
                    select alnevioPrice.CurrencyName).FirstOrDefault();
        }

        /// <summary>
        /// Lists every supplier known to AlnevioSettings, not only the selected ones.
        /// </summary>
        public IList<Contracts.Dto.Suppliers.Supplier> GetAllSuppliers()
        {
            return AlnevioSettings.AllSuppliers.Select(ToDto).ToList();
        }

        public IList<Contracts.Dto.Suppliers.Supplier> GetSelectedSuppliers()
        {
            return GetPreference().SelectedSuppliers.Select(ToDto).ToList();
        }

        /// <summary>
        /// ProviderInfo must be non-null here, because its Guid is read directly. Without selected
        /// suppliers, the empty result is returned and no remote call is made. Every descriptor is
        /// first given an empty list, so descriptors with no supplier parts still appear in the
        /// result.
        /// </summary>
        public async Task<Contracts.PartSearch.Dto.Batch.BatchSupplierPartsResult> GetSupplierPartsAsync(Contracts.PartSearch.Dto.Batch.BatchSupplierPartsRequest request, CancellationToken cancellationToken)
        {
            if (request.ProviderInfo.Guid != PartProviderGuid)
            {
                return Contracts.PartSearch.Dto.Batch.BatchSupplierPartsResult.Empty;
            }

            var preference = GetPreference();

            if (!preference.SelectedSuppliers.Any())
            {
                return Contracts.PartSearch.Dto.Batch.BatchSupplierPartsResult.Empty;
            }

            var result = new Dictionary<Contracts.Dto.PartDescriptor, IList<Contracts.Dto.SupplierPart>>();
            foreach (var part in request.PartsDescriptors)
            {
                result[part] = new List<Contracts.Dto.SupplierPart>();
            }

            // We do not all results, because we need result slices (chunks) in original order

            // We cannot query by manu_part_number (we get a lot of useless result from another suppliers)
            
            // We cannot query by supplier_name (we get a lot of useless result from another manufacturer parts) 

            // We need result order as is
            var idCache = request.PartsDescriptors
                .ToDictionarySkipDuplicates(item => item.Id, item => item);

            // The batch request itself provides InStock, metadata and the options used for the
            // include list, and the preference provides the supplier ids.
            var executor = new GetSupplierLinksBatchExecutor(request, preference, Client);

            var supplierItems = await executor.RunAsync(idCache.Keys, cancellationToken).ConfigureAwait(false);

            // The cast always succeeds because every value was created as a List above. Links for
            // an id go to the descriptor kept for that id in idCache.
            foreach (var supplierItemPair in supplierItems)
            {
                (result[idCache[supplierItemPair.Key]] as List<Contracts.Dto.SupplierPart>).AddRange(supplierItemPair.Value);
            }

            return new Contracts.PartSearch.Dto.Batch.BatchSupplierPartsResult { SupplierParts = result };
        }

        /// <summary>
        /// Lookup by supplier part number. Each returned pair becomes a part with its one supplier
        /// link, and TotalFound is the number of pairs. There is no provider check and no
        /// ProcessAdditionalDataAsync step, since the links come from this response.
        /// </summary>
        public async Task<Contracts.Dto.PartsResult> GetAsync(Contracts.PartSearch.Dto.GetBySpnRequest request, CancellationToken cancellationToken)
        {
            var result = await SyncToAsync(Client.RequestComponentsBySupplierPartNumberWithWeighting, new RequestComponentsWithWeighting()
            {
                QueryItems = new List<ManufacturerComponentBySupplierPartNumberQueryItem> { FromDto(request.Descriptor) },
                Include = GetInclude(request.Options),
                Limit = GetPartsLimit,
                ExactMatch = request.Exact,
                Metadata = request.Metadata.ToMetadataLine()
            }, cancellationToken).ConfigureAwait(false);

            return new Contracts.Dto.PartsResult
            {
                ManufacturerParts = ToDto(result, request.Options, GetPreference()),
                TotalFound = result.Count,
            };
        }

        /// <summary>
        /// The preference is read once and shared by all chunks of the batch.
        /// </summary>
        public async Task<BatchPartsBySpnResult> GetBatchAsync(BatchGetBySpnRequest request, CancellationToken cancellationToken)
        {
            request.Validate();

            var executor = new GetSpnBatchExecutor(request, GetPreference(), Client);
            var result = await executor.RunAsync(request.Descriptors, cancellationToken).ConfigureAwait(false);

            return new BatchPartsBySpnResult { Results = result };
        }

        /// <summary>
        /// Resolves descriptors by component id. Its requests carry only ids and metadata, without
        /// the include list or ExactMatch that GetByIdAsync sends.
        /// </summary>
        private class GetIdBatchExecutor : ChunkedBatchExecutor<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult, RequestComponentsByIdForMelnotro, List<MelnotroManufacturerComponent>>
        {
            private readonly string metadata;
            private readonly IAlnevioClient client;

            public GetIdBatchExecutor(RequestBase request, IAlnevioClient client)
            {
                metadata = request.Metadata.ToMetadataLine();
                this.client = client;
            }

            protected override RequestComponentsByIdForMelnotro MakeRequest(IEnumerable<Contracts.Dto.PartDescriptor> descriptors)
            {
                var result = new RequestComponentsByIdForMelnotro
                {
                    ManufacturerComponentIds = descriptors.Select(item => long.Parse(item.Id)).ToList(),
                    Metadata = metadata
                };

                return result;
            }

            protected override List<MelnotroManufacturerComponent> Execute(RequestComponentsByIdForMelnotro request) => client.GetManufacturerComponentsByIdForMelnotroRequest(request);

            /// <summary>
            /// Each descriptor gets its own result and is compared with every returned component.
            /// For descriptors "5" and "7" with only component 7 returned, "5" gets no parts and
            /// TotalFound 0, while "7" gets one part.
            /// </summary>
            protected override IEnumerable<KeyValuePair<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult>> ParseResponse(IEnumerable<Contracts.Dto.PartDescriptor> descriptors, List<MelnotroManufacturerComponent> response)
            {
                var result = new List<KeyValuePair<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult>>();

                foreach (var descriptor in descriptors)
                {
                    var singleResult = new Contracts.Dto.PartsResult
                    {
                        ManufacturerParts = new List<Contracts.Dto.ManufacturerPart>(),
                        TotalFound = 0
                    };

                    result.Add(new KeyValuePair<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult>(descriptor, singleResult));

                    foreach (var component in response)
                    {
                        if (IsComponentFitsRequest(descriptor, component))
                        {
                            singleResult.ManufacturerParts.Add(ToDto(component));
                            singleResult.TotalFound++;
                        }
                    }
                }

                return result;
            }

            private static bool IsComponentFitsRequest(Contracts.Dto.PartDescriptor descriptor, MelnotroManufacturerComponent component)
            {
                if (component == null)
                {
                    return false;
                }

                // Ids are compared as text. A descriptor Id of "007" is sent as 7 but does not
                // equal "7", so that descriptor receives no parts.
                var mpnEquals = component.ManufacturerComponentId.ToString() == descriptor.Id;
                return mpnEquals;
            }
        }

        /// <summary>
        /// Resolves descriptors by manufacturer and part number with exact matching. Descriptors
        /// whose part number fails IsPartNumber are left out of the request and also out of the
        /// parsed results.
        /// </summary>
        private class GetMpnBatchExecutor : ChunkedBatchExecutor<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult, RequestMultipleManufacturerComponentsByPartNumberForMelnotro, List<List<MelnotroManufacturerComponent>>>
        {
            private readonly List<string> include;
            private readonly string metadata;
            private readonly IAlnevioClient client;

            public GetMpnBatchExecutor(RequestBase request, IAlnevioClient client)
            {
                include = GetInclude(request.Options);
                metadata = request.Metadata.ToMetadataLine();
                this.client = client;
            }

            protected override RequestMultipleManufacturerComponentsByPartNumberForMelnotro MakeRequest(IEnumerable<Contracts.Dto.PartDescriptor> descriptors)
            {
                var result = new RequestMultipleManufacturerComponentsByPartNumberForMelnotro
                {
                    QueryItems = descriptors.Where(item => Contracts.Extensions.IsPartNumber(item.PartNumber)).Select(FromDto).ToList(),
                    Limit = GetPartsLimit,
                    Include = include,
                    ExactMatch = true,
                    Metadata = metadata
                };

                return result;
            }

            /// <summary>
            /// Returns false when no descriptor in the chunk passes IsPartNumber, so such a chunk
            /// is not sent.
            /// </summary>
            protected override bool ValidateRequest(RequestMultipleManufacturerComponentsByPartNumberForMelnotro request)
            {
                return base.ValidateRequest(request) && request.QueryItems.Any();
            }

            protected override List<List<MelnotroManufacturerComponent>> Execute(RequestMultipleManufacturerComponentsByPartNumberForMelnotro request) => client.GetMultipleManufacturerComponentsByPartNumberForMelnotro(request);

            protected override IEnumerable<KeyValuePair<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult>> ParseResponse(IEnumerable<Contracts.Dto.PartDescriptor> descriptors, List<List<MelnotroManufacturerComponent>> response)
            {
                var result = new List<KeyValuePair<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult>>();

                // Applies the same IsPartNumber filter as MakeRequest, so the n-th kept descriptor
                // is paired with the n-th inner list of the response. Zip stops at the shorter
                // sequence.
                foreach (var singleResponseList in descriptors.Where(item => Contracts.Extensions.IsPartNumber(item.PartNumber)).Zip(response, (descriptor, componentsList) => new { Descriptor = descriptor, Components = componentsList }))
                {
                    var singleResult = new Contracts.Dto.PartsResult
                    {
                        ManufacturerParts = ToManufacturerPartList(ToDto(singleResponseList.Components).OfType<Contracts.Dto.MelnotroManufacturerPart>()),
                        TotalFound = singleResponseList.Components.Count
                    };

                    result.Add(new KeyValuePair<Contracts.Dto.PartDescriptor, Contracts.Dto.PartsResult>(singleResponseList.Descriptor, singleResult));
                }

                return result;
            }
        }

        /// <summary>
        /// Resolves descriptors by supplier part number. Every pair returned for the chunk is
        /// compared with every descriptor, so one pair can be attached to several descriptors. A
        /// descriptor with no match, including one skipped by IsPartNumber, still gets an empty
        /// result.
        /// </summary>
        private class GetSpnBatchExecutor : ChunkedBatchExecutor<Contracts.Dto.SupplierPartDescriptor, Contracts.Dto.PartsResult, RequestMultipleSupplierComponentsByPartNumberForMelnotro, List<List<ComponentManufactureSupplierPair>>>
        {
            private readonly ISet<string> options;
            private readonly AlnevioPreference preference;
            private readonly string metadata;
            private readonly IAlnevioClient client;

            public GetSpnBatchExecutor(RequestBase request, AlnevioPreference preference, IAlnevioClient client)
            {
                options = request.Options;
                this.preference = preference;
                metadata = request.Metadata.ToMetadataLine();
                this.client = client;
            }

            protected override RequestMultipleSupplierComponentsByPartNumberForMelnotro MakeRequest(IEnumerable<Contracts.Dto.SupplierPartDescriptor> descriptors)
            {
                var request = new RequestMultipleSupplierComponentsByPartNumberForMelnotro
                {
                    QueryItems = descriptors.Where(item => Contracts.Extensions.IsPartNumber(item.SupplierPartNumber)).Select(FromDto).ToList(),
                    Limit = GetPartsLimit,
                    ExactMatch = true,
                    Include = GetInclude(options),
                    Metadata = metadata,
                };

                return request;
            }

            protected override List<List<ComponentManufactureSupplierPair>> Execute(RequestMultipleSupplierComponentsByPartNumberForMelnotro request) => client.GetSupplierComponentsByMultiplePartNumbersForMelnotro(request);

            protected override IEnumerable<KeyValuePair<Contracts.Dto.SupplierPartDescriptor, Contracts.Dto.PartsResult>> ParseResponse(IEnumerable<Contracts.Dto.SupplierPartDescriptor> descriptors, List<List<ComponentManufactureSupplierPair>> response)
            {
                // Flattened because matching is done by comparing supplier part numbers and names,
                // not by position in the response.
                var allResults = response.SelectMany(item => item).ToList();

                var result = new List<KeyValuePair<Contracts.Dto.SupplierPartDescriptor, Contracts.Dto.PartsResult>>();

                foreach (var descriptor in descriptors)
                {
                    var singleResult = new Contracts.Dto.PartsResult
                    {
                        ManufacturerParts = new List<Contracts.Dto.ManufacturerPart>(),
                        TotalFound = 0
                    };

                    result.Add(new KeyValuePair<Contracts.Dto.SupplierPartDescriptor, Contracts.Dto.PartsResult>(descriptor, singleResult));

                    foreach (var componentManufactureSupplierPair in allResults)
                    {
                        if (IsComponentFitsRequest(descriptor, componentManufactureSupplierPair))
                        {
                            var part = ToDto(componentManufactureSupplierPair.ManufacturerComponent);
                            // Built with ToDto directly rather than FilterSupplierParts, so each
                            // matched part always carries its supplier link, whatever the options
                            // say about supplier parts.
                            part.SupplierLinks = new List<Contracts.Dto.SupplierPart>(1) { ToDto(componentManufactureSupplierPair.SupplierComponent, options, preference) };
                            singleResult.ManufacturerParts.Add(part);
                            singleResult.TotalFound++;
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// A pair without a supplier component never matches. Part numbers are compared
            /// ignoring case, and supplier names go through IsSupplierNamesEqual, so a descriptor
            /// with an empty supplier name never matches.
            /// </summary>
            private static bool IsComponentFitsRequest(Contracts.Dto.SupplierPartDescriptor descriptor, ComponentManufactureSupplierPair pair) 
            {
                if (pair.SupplierComponent == null)
                {
                    return false;
                }

                var component = pair.SupplierComponent;
                return component.SupplierPartNumber.Equals(descriptor.SupplierPartNumber, StringComparison.OrdinalIgnoreCase) &&
                    IsSupplierNamesEqual(descriptor.SupplierName, component.SupplierName);
            }
        }

        /// <summary>
        /// Fetches supplier components for a set of manufacturer component ids, limited to the
        /// preference's selected suppliers and to the request's InStock flag. Results are keyed by
        /// the id as text, and an id with no supplier components produces no entry.
        /// </summary>
        private class GetSupplierLinksBatchExecutor : ChunkedBatchExecutor<string, List<Contracts.Dto.SupplierPart>, RequestSupplierComponentsForMelnotro, List<MelnotroSupplierComponent>>
        {
            private const bool AllowShadowComponents = true;
            /// <summary>
            /// Passed in place of the request options when the response is converted, so the
            /// supplier-part, price and stock checks in FilterSupplierParts and ToDto are made
            /// against these names. The include list still decides what the server returns.
            /// </summary>
            private static readonly ISet<string> AllSupplierDataOptions = new HashSet<string>
            {
                "IncludeSupplierParts",
                "IncludeSupplierPrices",
                "IncludeSupplierStocks"
            };

            private readonly List<string> include;
            private readonly bool inStock;
            private readonly AlnevioPreference preference;
            private readonly string metadata;
            private readonly IAlnevioClient client;

            public GetSupplierLinksBatchExecutor(RequestBase request, AlnevioPreference preference, IAlnevioClient client)
            {
                include = GetInclude(request.Options, allowShadowComponents: AllowShadowComponents);
                inStock = request.InStock;
                this.preference = preference;
                metadata = request.Metadata.ToMetadataLine();
                this.client = client;
            }

            protected override RequestSupplierComponentsForMelnotro MakeRequest(IEnumerable<string> ids)
            {
                return new RequestSupplierComponentsForMelnotro
                {
                    ManufacturerComponentIds = ids.Select(long.Parse).ToList(),
                    InStock = inStock,
                    SupplierIds = GetSelectedSupplierIds(preference),
                    Include = include,
                    Metadata = metadata
                };
            }

            protected override List<MelnotroSupplierComponent> Execute(RequestSupplierComponentsForMelnotro request) => client.GetSupplierComponentsByManufacturerComponentIdsForMelnotro(request);

            protected override IEnumerable<KeyValuePair<string, List<Contracts.Dto.SupplierPart>>> ParseResponse(IEnumerable<string> ids, List<MelnotroSupplierComponent> response)
            {
                // Groups the response by manufacturer component id, and each group becomes one
                // list of supplier parts.
                return response.GroupBy(item => item.ManufacturerComponentId).Select(
                    g => new KeyValuePair<string, List<Contracts.Dto.SupplierPart>>(g.Key.ToString(), FilterSupplierParts(g, AllSupplierDataOptions, preference)));
            }
        }
    }
}
