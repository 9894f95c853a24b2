/*
 * Gathers parts, supplier parts, search pages, categories, alternatives, suggestions and feedback
 * from a list of registered part providers, and merges their answers into one result. In the part
 * and search paths, a failing provider is wrapped with its provider info and reported as a partial
 * exception beside the results the other providers returned. The provider list is shared state
 * guarded by a single-count semaphore. When the set of servers changes, the list is rebuilt under
 * that semaphore, and a background task then loads preferences and refreshes enabled flags before
 * releasing it. Paged search stores a SearchContext that CreateRequests reads and CombineResults
 * updates, so each page continues where the previous page stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using MelreRen = Melnotro.Edp.SupplyChain.MelreRen;

using PartSource = Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy.PartSource;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Afs.Wrappers;
using Melnotro.Edp.SupplyChain.Common.Config;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.AttrbiuteFilters;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suggestions;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Alternatives;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Feedback;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts;
using Melnotro.Edp.SupplyChain.Dto;
using Melnotro.Edp.SupplyChain.Helpers;
using Melnotro.Edp.SupplyChain.PartProviders;
using Melnotro.Edp.SupplyChain.PartProviders.Extensions;
using MelnotroGetBySpnParameters = Melnotro.Edp.SupplyChain.MelreRen.Dto.GetBySpnParameters;
using CategoriesTree = Melnotro.Edp.SupplyChain.Contracts.Dto.Categories.CategoriesTree;
using CategoriesTreeItem = Melnotro.Edp.SupplyChain.Contracts.Dto.Categories.CategoriesTreeItem;


namespace Melnotro.Edp.SupplyChain
{
    // Inside the namespace: the host SDK (123) has a global namespace PartCatalog.
    using PartCatalog = Melnotro.Edp.SupplyChain.PartCatalogPartProvider.PartCatalogPartProvider;
    /// <summary>
    /// The single entry point that callers use for the provider operations. Each sync method blocks
    /// on its async counterpart through Result, so a provider failure that is not caught inside
    /// reaches a sync caller wrapped in an AggregateException.
    /// </summary>
    public class PartManager : ManagerBase, IPartManager, IPartSearch, IHasPartCategories, ISupplierPartManager, IAlternativesSearch, ISuggestionsSearch, IPartFeedback
    {
        /// <summary>
        /// Count of one, so it acts as a non-reentrant lock over PartProviders.
        /// BeginInitializePartProviders takes it and leaves it held after it returns;
        /// EndInitializePartProviders releases it on a background thread. Code that runs while it
        /// is held must not wait on it again, or it blocks forever.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public PartManager()
        {
            // The list is created once here and is never replaced. Only its contents change,
            // through AddProvider and the server-set update.
            PartProviders = new List<IPartProvider>();
        }

        public IPartFeedback FeedbackManager { get; set; }

        /// <summary>
        /// Takes no semaphore on purpose. EndInitializePartProviders calls this while the semaphore
        /// is still held, and a second Wait here would never return.
        /// </summary>
        public void LoadPreferences()
        {
            foreach (var partProvider in PartProviders)
            {
                partProvider.LoadPreferences();
            }
        }

        /// <summary>
        /// Walks the live list without the semaphore, so it should not overlap with a server-set
        /// update that is changing PartProviders.
        /// </summary>
        public void SavePreferences()
        {
            foreach (var partProvider in PartProviders)
            {
                partProvider.SavePreferences();
            }
        }

        public PartsResult Get(PartsRequest request)
        {
            // Blocks the calling thread until every available provider has answered in turn.
            return GetInternal(request).Result;
        }

        public Task<PartsResult> GetAsync(PartsRequest request)
        {
            return GetInternal(request);
        }

        public BatchPartsResult Get(BatchPartsRequest request)
        {
            // No cancellation token is passed, so a sync batch call always runs until every
            // provider finishes.
            return GetInternal(request, CancellationToken.None).Result;
        }

        public Task<BatchPartsResult> GetAsync(BatchPartsRequest request, CancellationToken cancellationToken)
        {
            return GetInternal(request, cancellationToken);
        }

        public IPartProvider GetPartProvider(PartProviderInfo partProviderInfo)
        {
            semaphore.Wait();
            try
            {
                // Matches on ProviderInfo equality and returns null when no registered provider
                // matches. The lookup waits if a server-set update is still holding the semaphore.
                return PartProviders.FirstOrDefault(provider => provider.ProviderInfo.Equals(partProviderInfo));
            }
            finally
            {
                semaphore.Release();
            }
        }

        public IPartProvider GetPartProviderByGuid(string guid)
        {
            semaphore.Wait();
            try
            {
                // The guid is compared with invariant culture and ignoring case, so guids that
                // differ only in letter case find the same provider.
                return PartProviders.FirstOrDefault(provider => provider.ProviderInfo.Guid.Equals(guid, StringComparison.InvariantCultureIgnoreCase));
            }
            finally
            {
                semaphore.Release();
            }
        }

        public IPartProvider GetPartProviderByName(string name)
        {
            semaphore.Wait();
            try
            {
                // The name is compared ordinally and ignoring case. The first match in list order
                // wins when two providers share a name.
                return PartProviders.FirstOrDefault(provider => provider.ProviderInfo.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            }
            finally
            {
                semaphore.Release();
            }
        }

        public void AddProvider(IPartProvider partProvider)
        {
            semaphore.Wait();
            try
            {
                // Adding a provider that is already in the list, by the list's equality, does
                // nothing, so repeated registration is harmless.
                if (!PartProviders.Contains(partProvider))
                {
                    PartProviders.Add(partProvider);
                }
            }
            finally
            {
                semaphore.Release();
            }
        }

        public void AddFeedBackManager(IPartFeedback feedbackManager)
        {
            // Replaces any earlier manager. Passing null turns the feedback system off, as
            // IsFeedBackSystemAvailable shows.
            FeedbackManager = feedbackManager;
        }

        /// <summary>
        /// Null or empty guid yields null. The Alnevio guid is matched case-insensitively and
        /// answered from its static info; any other guid is resolved by the part catalog provider.
        /// </summary>
        public PartProviderInfo GetPartProviderInfoByGuid(string guid)
        {
            // Checked first so the guid comparison below never runs on null.
            if (string.IsNullOrEmpty(guid))
            {
                return null;
            }
            if (guid.Equals(MelreRen.AlnevioPartProvider.ProviderInfo.Guid, StringComparison.InvariantCultureIgnoreCase))
            {
                return MelreRen.AlnevioPartProvider.ProviderInfo;
            }
            return PartCatalog.GetProviderInfo(guid);
        }

        /// <summary>
        /// Queries the providers one after another, never in parallel. A failing provider only adds
        /// a partial exception, so the call still returns the parts from the others.
        /// </summary>
        protected virtual async Task<PartsResult> GetInternal(PartsRequest request)
        {
            var results = new List<ManufacturerPart>();
            List<Exception> partialExceptions = null;
            // A snapshot taken under the semaphore, so providers added or removed during the
            // awaits below do not disturb this loop.
            foreach (var partProvider in GetAvailablePartProvidersList())
            {
                try
                {
                    var partsResult = await partProvider.GetAsync(request)
                        .ConfigureAwait(false);
                    results.AddRange(partsResult.ManufacturerParts);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is not treated as a provider failure. It ends the whole call
                    // instead of becoming a partial exception.
                    throw;
                }
                catch (Exception ex)
                {
                    // The list stays null until the first failure, so callers get null, not an
                    // empty list, when all providers succeed.
                    partialExceptions = partialExceptions ?? new List<Exception>();
                    ex = Wrap(partProvider.ProviderInfo, ex);
                    partialExceptions.Add(ex);
                }
            }
            return new PartsResult
            {
                ManufacturerParts = results,
                PartialExceptions = partialExceptions,
                TotalFound = results.Count,
            };
        }

        /// <summary>
        /// Runs all available providers at once and merges their per-descriptor results.
        /// Task.WhenAll returns the results in provider-list order, so merging follows that order.
        /// </summary>
        protected virtual async Task<BatchPartsResult> GetInternal(BatchPartsRequest request, CancellationToken cancellationToken)
        {
            var results = new Dictionary<PartDescriptor, PartsResult>();
            List<Exception> partialExceptions = null;
            // HandleGetItemAsync turns ordinary failures into empty results, so Task.WhenAll here
            // only ends early on cancellation.
            foreach (var batchPartsResult in await Task.WhenAll(
                             GetAvailablePartProvidersList()
                                 .Select(partProvider => HandleGetItemAsync(partProvider, request, cancellationToken)))
                         .ConfigureAwait(false))
            {
                foreach (var kvp in batchPartsResult.Results)
                {
                    // When two providers both answer for the same descriptor, the first result
                    // seen is kept and the later one is merged into it. The stored PartsResult
                    // object is therefore changed in place.
                    if (results.ContainsKey(kvp.Key))
                    {
                        results[kvp.Key].Merge(kvp.Value);
                    }
                    else
                    {
                        results[kvp.Key] = kvp.Value;
                    }
                }
                if (batchPartsResult.PartialExceptions != null)
                {
                    partialExceptions = partialExceptions ?? new List<Exception>();
                    partialExceptions.AddRange(batchPartsResult.PartialExceptions);
                }
            }


            return new BatchPartsResult
            {
                Results = results,
                PartialExceptions = partialExceptions,
            };
        }

        public void SendReport(PartFeedbackReportRequest request)
        {
            // With no feedback manager set, the report is dropped without error.
            FeedbackManager?.SendReport(request);
        }

        public bool IsFeedBackSystemAvailable => FeedbackManager != null;

        private static async Task<BatchPartsResult> HandleGetItemAsync(IPartProvider partProvider, BatchPartsRequest request, CancellationToken cancellationToken)
        {
            // Checks cancellation before calling the provider, so a token that is already
            // cancelled never starts provider work.
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                return await partProvider.GetAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The failure becomes an empty batch result that carries one wrapped exception.
                // This keeps Task.WhenAll in GetInternal from faulting because of a single
                // provider.
                ex = Wrap(partProvider.ProviderInfo, ex);
                var result = BatchPartsResult.CreateEmpty();
                result.PartialExceptions = new List<Exception> { ex };
                return result;
            }
        }

        private static PartProviderOperationException Wrap(PartProviderInfo providerInfo, Exception ex)
        {
            return new PartProviderOperationException(providerInfo, ex);
        }

        protected override void OnServerSetUpdatedInternal(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet)
        {
            // Starts the provider rebuild and returns at once. The semaphore stays held until the
            // background part finishes.
            BeginInitializePartProviders(oldServersSet, newServersSet);
        }

        private void BeginInitializePartProviders(ISet<VaultId> oldServersSet, ISet<VaultId> newServersSet)
        {
            // An identical server set does no work and takes no lock, so no background task
            // starts.
            if (oldServersSet.SetEquals(newServersSet))
            {
                return;
            }

            semaphore.Wait();
            try
            {
                // A set, so the Contains test in the filter below is a hash lookup.
                var deletedServers = new HashSet<VaultId>(oldServersSet.Except(newServersSet));
                // Only providers that carry a vault id can be removed. ToList copies the matches
                // first, because removing from PartProviders while enumerating it directly would
                // throw.
                foreach (var provider in PartProviders.Where(item => item is IHasVaultId && deletedServers.Contains(((IHasVaultId)item).VaultId)).ToList())
                {
                    PartProviders.Remove(provider);
                }

                foreach (var serverRecord in newServersSet.Except(oldServersSet))
                {
                    // Added servers get a new part catalog provider only when
                    // IsPartCatalogPartProviderAllowed accepts their vault.
                    if (IsPartCatalogPartProviderAllowed(serverRecord))
                    {
                        PartProviders.Add(new PartCatalog(serverRecord));
                    }
                }

                if (deletedServers.Any())
                {
                    // The supplier options cache is reset only when at least one server was
                    // removed.
                    VaultSupplierOptionsManager.ResetCache();
                }

                // The semaphore is handed to the background task, which releases it when it is
                // done. Until then, lookups, searches and AddProvider all wait, so none of them
                // sees providers with stale preferences or enabled flags.
                Task.Factory.StartNew(EndInitializePartProviders);
            }
            catch (Exception)
            {
                // Releases the semaphore only if something failed before the background task was
                // started. On success, EndInitializePartProviders owns the release.
                semaphore.Release();
            }
        }

        private void EndInitializePartProviders()
        {
            try
            {
                // Preferences are loaded before the enabled flags are refreshed. Both steps run
                // under the semaphore taken in BeginInitializePartProviders, which is why neither
                // of them waits on it.
                LoadPreferences();
                RefreshEnabledPartProviders();
            }
            finally
            {
                semaphore.Release();
            }
        }

        private static bool IsPartCatalogPartProviderAllowed(VaultId vaultId)
        {
            // Content vaults never get a part catalog provider.
            if (vaultId.IsContentVault)
            {
                return false;
            }

            // A vault that is missing from the configuration is refused instead of failing later.
            var vaultItem = Config.Vaults.GetVault(vaultId);
            if (vaultItem == null)
            {
                return false;
            }

            // A vault with the Provider feature is refused here.
            if (vaultItem.Features.Contains(VaultFeature.Provider))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the Alnevio provider tracks the live session; the call does nothing when the
        /// session id is unchanged or that provider is not registered.
        /// </summary>
        internal void OnLiveSessionUpdated(string oldLiveSessionId, string newLifeSessionId)
        {
            // An unchanged id skips the provider lookup altogether.
            if (newLifeSessionId == oldLiveSessionId)
            {
                return;
            }
            var provider = (this as IPartManager).GetMelreRen() as MelreRen.AlnevioPartProvider;
            provider?.SetLiveSession(newLifeSessionId);
        }

        public IList<Supplier> GetAllSuppliers()
        {
            var result = new List<Supplier>();
            // Only available providers that also implement ISupplierPartManager are asked. A
            // provider that returns null suppliers adds nothing.
            foreach (var partManager in PartProviders.Where(provider => provider.IsAvailable())
                         .OfType<ISupplierPartManager>())
            {
                var suppliers = partManager.GetAllSuppliers();
                if (suppliers != null)
                {
                    result.AddRange(suppliers);
                }
            }
            return result;
        }

        public IList<Supplier> GetSelectedSuppliers()
        {
            var result = new List<Supplier>();
            // Filters providers the same way as GetAllSuppliers, but asks each one for its
            // selected suppliers instead of all of them.
            foreach (var partManager in PartProviders.Where(provider => provider.IsAvailable())
                         .OfType<ISupplierPartManager>())
            {
                var suppliers = partManager.GetSelectedSuppliers();
                if (suppliers != null)
                {
                    result.AddRange(suppliers);
                }
            }
            return result;
        }

        public SupplierPartsResult GetSupplierParts(SupplierPartsRequest request)
        {
            return GetSupplierPartsInternal(request).Result;
        }

        public Task<SupplierPartsResult> GetSupplierPartsAsync(SupplierPartsRequest request)
        {
            return GetSupplierPartsInternal(request);
        }

        public BatchSupplierPartsResult GetSupplierParts(BatchSupplierPartsRequest request)
        {
            return GetBatchSupplierPartsInternal(request, CancellationToken.None).Result;
        }

        public Task<BatchSupplierPartsResult> GetSupplierPartsAsync(BatchSupplierPartsRequest request, CancellationToken cancellationToken)
        {
            return GetBatchSupplierPartsInternal(request, cancellationToken);
        }

        protected virtual Task<SupplierPartsResult> GetSupplierPartsInternal(SupplierPartsRequest request)
        {
            // Only the single provider named by request.ProviderInfo is asked. An unknown
            // provider, or one that cannot give supplier parts, yields the empty result instead of
            // an error.
            var manager = GetPartProvider(request.ProviderInfo) as ISupplierPartManager;
            return manager == null
                ? Task.FromResult(SupplierPartsResult.Empty)
                : manager.GetSupplierPartsAsync(request);
        }

        protected virtual Task<BatchSupplierPartsResult> GetBatchSupplierPartsInternal(BatchSupplierPartsRequest request, CancellationToken cancellationToken)
        {
            // Batch form of the same single-provider routing. The cancellation token is passed
            // only to the matched provider.
            var manager = GetPartProvider(request.ProviderInfo) as ISupplierPartManager;
            return manager == null
                ? Task.FromResult(BatchSupplierPartsResult.Empty)
                : manager.GetSupplierPartsAsync(request, cancellationToken);
        }

        public PartsResult Get(GetBySpnRequest request)
        {
            return SupplierSearchInternal(request).Result;
        }

        public Task<PartsResult> GetAsync(GetBySpnRequest request)
        {
            return SupplierSearchInternal(request);
        }

        public Task<BatchPartsBySpnResult> GetAsync(BatchGetBySpnRequest request, CancellationToken cancellationToken)
        {
            return SupplierSearchInternal(request, cancellationToken);
        }

        public BatchPartsBySpnResult Get(BatchGetBySpnRequest request)
        {
            return SupplierSearchInternal(request, CancellationToken.None).Result;
        }

        protected virtual async Task<PartsResult> SupplierSearchInternal(GetBySpnRequest request)
        {
            var results = new List<ManufacturerPart>();
            List<Exception> partialExceptions = null;
            // Sequential, like GetInternal for parts, but only providers that implement
            // ISupplierPartManager are asked.
            foreach (var manager in GetAvailablePartProvidersList().OfType<ISupplierPartManager>())
            {
                try
                {
                    var partsResult = await manager.GetAsync(request).ConfigureAwait(false);
                    results.AddRange(partsResult.ManufacturerParts);
                }
                catch (Exception ex)
                {
                    partialExceptions = partialExceptions ?? new List<Exception>();
                    // The provider info is attached only when the manager is also an
                    // IPartProvider; otherwise the exception is stored as it was thrown.
                    if (manager is IPartProvider partProvider)
                    {
                        ex = Wrap(partProvider.ProviderInfo, ex);
                    }

                    partialExceptions.Add(ex);
                }
            }

            return new PartsResult
            {
                ManufacturerParts = results,
                PartialExceptions = partialExceptions,
                TotalFound = results.Count,
            };
        }

        /// <summary>
        /// The by-supplier-part-number batch works like the parts batch. Providers run
        /// concurrently, and results that share a SupplierPartDescriptor are merged into the first
        /// one found.
        /// </summary>
        protected virtual async Task<BatchPartsBySpnResult> SupplierSearchInternal(BatchGetBySpnRequest request, CancellationToken cancellationToken)
        {
            var results = new Dictionary<SupplierPartDescriptor, PartsResult>();
            List<Exception> partialExceptions = null;
            foreach (var batchPartsResult in await Task.WhenAll(
                             GetAvailablePartProvidersList()
                                 .OfType<ISupplierPartManager>()
                                 .Select(manager => HandleSupplierSearchItemAsync(manager, request, cancellationToken)))
                         .ConfigureAwait(false))
            {
                foreach (var kvp in batchPartsResult.Results)
                {
                    if (results.ContainsKey(kvp.Key))
                    {
                        results[kvp.Key].Merge(kvp.Value);
                    }
                    else
                    {
                        results[kvp.Key] = kvp.Value;
                    }
                }
                if (batchPartsResult.PartialExceptions != null)
                {
                    partialExceptions = partialExceptions ?? new List<Exception>();
                    partialExceptions.AddRange(batchPartsResult.PartialExceptions);
                }
            }

            return new BatchPartsBySpnResult
            {
                Results = results,
                PartialExceptions = partialExceptions,
            };
        }

        private static async Task<BatchPartsBySpnResult> HandleSupplierSearchItemAsync(ISupplierPartManager supplierPartManager, BatchGetBySpnRequest request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                return await supplierPartManager.GetAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // A manager that is not an IPartProvider has no provider info, and its exception
                // is kept unwrapped.
                var providerInfo = (supplierPartManager as IPartProvider)?.ProviderInfo;
                if (providerInfo != null)
                {
                    ex = Wrap(providerInfo, ex);
                }

                var result = BatchPartsBySpnResult.CreateEmpty();
                result.PartialExceptions = new List<Exception> { ex };
                return result;
            }
        }

        #region Search
        public SearchResult Search(SearchRequest request)
        {
            return SearchInternal(request, CancellationToken.None).Result;
        }

        public Task<SearchResult> SearchAsync(SearchRequest request)
        {
            return SearchInternal(request, CancellationToken.None);
        }

        public Task<SearchResult> SearchAsync(SearchRequest request, CancellationToken cancellationToken)
        {
            return SearchInternal(request, cancellationToken);
        }

        /// <summary>
        /// Runs one page of a search across all available IPartSearch providers. CreateRequests
        /// gives each provider an offset and size, the providers run concurrently, and
        /// CombineResults cuts the page and moves the shared context forward.
        /// </summary>
        protected virtual async Task<SearchResult> SearchInternal(SearchRequest request, CancellationToken cancellationToken)
        {
            var searchManagers = GetAvailablePartProvidersList().OfType<IPartSearch>().ToList();
            // This either creates a new SearchContext or reuses the one from the request. It
            // throws PartProvidersChangedException when the providers differ from those that
            // started the paging.
            var requests = CreateRequests(searchManagers, request, out var searchContext);
            var results = new Dictionary<IPartSearch, SearchResult>();

            List<Exception> partialExceptions = null;
            var searchItemResult = await Task.WhenAll(
                        requests.Select(item => HandleSearchItemAsync(item.Key, item.Value, cancellationToken))
                            .ToList())
                        .ConfigureAwait(false);
            foreach (var itemResult in searchItemResult)
            {
                // One item can carry both a result and an exception. That happens when a provider
                // returned parts together with its own partial exceptions, and then both are kept.
                if (itemResult.HasResult)
                {
                    results.Add(itemResult.SearchManager, itemResult.SearchResult);
                }
                if (itemResult.HasException)
                {
                    partialExceptions = partialExceptions ?? new List<Exception>();
                    partialExceptions.Add(itemResult.Exception);
                }
            }

            var result = CombineResults(results, searchContext);
            result.PartialExceptions = partialExceptions;
            return result;
        }

        private static async Task<SearchItemResult<IPartSearch, SearchResult>> HandleSearchItemAsync(IPartSearch partSearch, SearchRequest request, CancellationToken cancellationToken)
        {
            // to avoid situation when SearchAsync returns not canceled TasK due to provider implementation
            // in this case WhenAll will wait until all provider SearchAsync return before throw cancellation exception
            cancellationToken.ThrowIfCancellationRequested();
            try
            {
                var res = await partSearch.SearchAsync(request, cancellationToken).ConfigureAwait(false);
                // The provider's own partial exceptions are joined into one exception, so the
                // result can carry both its parts and its errors.
                return new SearchItemResult<IPartSearch, SearchResult>(partSearch, res, res.PartialExceptions?.ToList());
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure turns into an item with no result. That provider then drops
                // out of CombineResults for this page.
                var providerInfo = (partSearch as IPartProvider)?.ProviderInfo;
                if (providerInfo != null)
                {
                    ex = Wrap(providerInfo, ex);
                }
                return new SearchItemResult<IPartSearch, SearchResult>(partSearch, ex);
            }
        }

        /// <summary>
        /// The outcome of one provider's search. HasResult and HasException are independent, so an
        /// item can have either one, both, or neither.
        /// </summary>
        protected struct SearchItemResult<TPartSearch, TSearchResult>
            where TSearchResult : class
        {
            public bool HasResult => SearchResult != null;

            public bool HasException => Exception != null;

            public TPartSearch SearchManager
            {
                get;
            }

            public TSearchResult SearchResult
            {
                get;
            }

            public Exception Exception
            {
                get;
            }

            public SearchItemResult(TPartSearch searchManager, TSearchResult searchResult)
            {
                SearchManager = searchManager;
                SearchResult = searchResult;
                Exception = null;
            }

            public SearchItemResult(TPartSearch searchManager, TSearchResult searchResult, IReadOnlyCollection<Exception> exceptions)
                : this(searchManager, searchResult)
            {
                // With no partial exceptions, Exception stays null, as the chained constructor set
                // it.
                if (exceptions == null || exceptions.Count == 0)
                {
                    return;
                }
                // The messages are joined one per line, and the first exception becomes the inner
                // exception. For example, "timeout" and "bad key" give the message "timeout" then
                // "bad key" on the next line, with the first exception kept as inner.
                var message = string.Join(Environment.NewLine, exceptions.Select(ex => ex.Message));
                Exception = new Exception(message, exceptions.First());
            }

            public SearchItemResult(TPartSearch searchManager, Exception exception)
            {
                SearchManager = searchManager;
                SearchResult = null;
                Exception = exception;
            }
        }

        /// <summary>
        /// Splits one page request among the providers. The first page asks every provider for the
        /// full page from offset 0, because nothing is yet known about their totals.
        /// </summary>
        protected IDictionary<TPartSearch, SearchRequest> CreateRequests<TPartSearch>(IList<TPartSearch> searchManagers, SearchRequest request, out SearchContext<TPartSearch> searchContext)
        {
            var requestedSize = request.Size;
            searchContext = request.SearchContext as SearchContext<TPartSearch>;
            if (searchContext == null)
            {
                searchContext = new SearchContext<TPartSearch>(searchManagers, request.Size);
                return searchManagers.ToDictionary(
                    item => item,
                    item => CreateSearchRequest(request, 0, requestedSize));
            }

            // This must succeed before the lookups below, because it proves that Taken has an
            // entry for every manager being asked.
            ValidateSearchContextConsistency(searchContext, searchManagers);
            var providersRequests = new Dictionary<TPartSearch, SearchRequest>();
            // Providers are served in priority order until the page is full. For example, with a
            // page size of 20, a catalog with taken 20 and total 25 gets offset 20 and size 5;
            // Alnevio with taken 0 and total 100 then gets offset 0 and size 15.
            foreach (var manager in searchManagers.OrderBy(GetPriority))
            {
                var taken = searchContext.Taken[manager];
                var total = searchContext.Total[manager];
                // A provider that has already given all of its total is skipped and gets no
                // request on this page.
                if (taken < total)
                {
                    var size = Math.Min(total - taken, requestedSize);
                    providersRequests[manager] = CreateSearchRequest(request, taken, size);
                    requestedSize -= size;
                }
                // Once the page is full, lower-priority providers get no request, and they are
                // missing from the returned dictionary.
                if (requestedSize == 0)
                {
                    break;
                }
            }

            return providersRequests;
        }

        private static void ValidateSearchContextConsistency<TPartSearch>(SearchContext<TPartSearch> searchContext, IEnumerable<TPartSearch> searchManagers)
        {
            // The keys are compared without regard to order. Adding or removing a provider between
            // pages ends the paging with an exception instead of returning skewed offsets.
            if (!searchContext.Taken.Keys.ScrambledEquals(searchManagers))
            {
                throw new PartProvidersChangedException();
            }
        }

        private static SearchRequest CreateSearchRequest(SearchRequest request, int offset, int size)
        {
            // A faceted request stays faceted, so providers still receive its attribute filters
            // and facets mode; only the offset and size change.
            if (request is FacetedSearchRequest facetedSearchRequest)
            {
                return new FacetedSearchRequest
                {
                    SearchData = facetedSearchRequest.SearchData,
                    Offset = offset,
                    Size = size,
                    Categories = facetedSearchRequest.Categories,
                    Filters = facetedSearchRequest.Filters,
                    AttributeFilters = facetedSearchRequest.AttributeFilters,
                    FacetsSearchMode = facetedSearchRequest.FacetsSearchMode,
                    Options = facetedSearchRequest.Options
                };
            }

            return new SearchRequest
            {
                SearchData = request.SearchData,
                Offset = offset,
                Size = size,
                Categories = request.Categories,
                Filters = request.Filters,
                Options = request.Options,
            };
        }

        /// <summary>
        /// Builds one page from the per-provider results in priority order. Facets and counts from
        /// every provider are kept, while parts are taken only until the page size is reached.
        /// </summary>
        protected FacetedSearchResult CombineResults<TPartSearch, TSearchResult>(IDictionary<TPartSearch, TSearchResult> results, SearchContext<TPartSearch> searchContext)
            where TSearchResult : SearchResult
        {
            var providers = results.Keys.OrderBy(GetPriority).ToList();
            var attributeFilters = new List<AttributeFilter>();
            var categories = new Dictionary<string, int>();
            var manufacturerParts = new List<ManufacturerPart>();
            var parameterGroups = new Dictionary<string, IList<string>>();
            int total = 0;
            // The page size comes from the context. On the first page that is request.Size, and
            // later pages keep that same size.
            int requestedSize = searchContext.Size;
            foreach (var item in providers)
            {
                var searchResult = results[item];
                if (searchResult is FacetedSearchResult facetedSearchResult)
                {
                    var itemAttributeFilters = facetedSearchResult.AttributeFilters;
                    if (itemAttributeFilters != null)
                    {
                        attributeFilters.AddRange(itemAttributeFilters);
                    }

                    var itemCategories = facetedSearchResult.CategoriesCounts;
                    if (itemCategories != null)
                    {
                        foreach (var categoryCount in itemCategories)
                        {
                            // Category counts from different providers are added together by key.
                            // For example, a key counted 3 by one provider and 4 by another shows
                            // 7.
                            if (categories.ContainsKey(categoryCount.Key))
                            {
                                categories[categoryCount.Key] += categoryCount.Value;
                            }
                            else
                            {
                                categories[categoryCount.Key] = categoryCount.Value;
                            }
                        }
                    }
                }

                if (searchResult.ParameterGroups != null)
                {
                    foreach (var group in searchResult.ParameterGroups)
                    {
                        // Parameter groups with the same key are joined into one list, and values
                        // are not de-duplicated. The cast below is valid because every list in
                        // this dictionary is created here.
                        if (!parameterGroups.ContainsKey(group.Key))
                        {
                            parameterGroups[group.Key] = new List<string>();
                        }
                        ((List<string>)parameterGroups[group.Key]).AddRange(group.Value);
                    }
                }

                // This takes only the space left on the page. For example, with a page of 20, a
                // catalog that returns 12 fills 12, and Alnevio returning 30 adds only 8.
                var size = Math.Min(searchResult.ManufacturerParts.Count, requestedSize - manufacturerParts.Count);
                if (size > 0)
                {
                    manufacturerParts.AddRange(searchResult.ManufacturerParts.Take(size));
                }

                total += searchResult.TotalFound;
                // Taken grows only by the parts actually used. Anything fetched but cut off here
                // is fetched again on the next page from the updated offset.
                searchContext.Taken[item] += size;
                // Total is replaced by the newest TotalFound, and CreateRequests uses it to decide
                // whether the provider has more parts.
                searchContext.Total[item] = searchResult.TotalFound;
            }

            var result = new FacetedSearchResult
            {
                AttributeFilters = attributeFilters,
                CategoriesCounts = categories,
                ManufacturerParts = manufacturerParts,
                TotalFound = total,
                SearchContext = searchContext,
                ParameterGroups = parameterGroups,
            };

            return result;
        }

        /// <summary>
        /// Lower values sort first: the part catalog provider, then the Alnevio provider, then all
        /// others with equal priority. This order decides which provider fills a page first and
        /// must be the same in CreateRequests and CombineResults for paging offsets to stay
        /// consistent.
        /// </summary>
        protected int GetPriority<TPartSearch>(TPartSearch searchManager)
        {
            if (searchManager is PartCatalog)
            {
                return 1;
            }
            if (searchManager is MelreRen.AlnevioPartProvider)
            {
                return 2;
            }
            return 1000;
        }

        #endregion

        #region Categories

        public CategoriesTree GetCategories()
        {
            return GetCategoriesInternal().Result;
        }

        public Task<CategoriesTree> GetCategoriesAsync()
        {
            return GetCategoriesInternal();
        }

        protected virtual async Task<CategoriesTree> GetCategoriesInternal()
        {
            var result = new CategoriesTree();
            // Every registered provider is asked, including unavailable ones, unlike the search
            // paths. The providers are queried one after another on a copy of the list.
            var providers = PartProviders.ToList();
            foreach (var partProvider in providers)
            {
                if (partProvider is IHasPartCategories hasCategories)
                {
                    var subTree = await hasCategories.GetCategoriesAsync().ConfigureAwait(false);
                    MergeCategoriesTrees(result, subTree);
                }
            }
            return result;
        }

        private static void MergeCategoriesTrees(CategoriesTree source, CategoriesTree addition)
        {
            foreach (var item in addition.RootItems)
            {
                // A root item already present, by equality, is not added again.
                if (!source.RootItems.Contains(item))
                {
                    source.RootItems.Add(item);
                }
            }
            foreach (var kvp in addition.Items)
            {
                // For a duplicate key, the first provider's item wins and later ones are ignored.
                if (!source.Items.ContainsKey(kvp.Key))
                {
                    source.Items.Add(kvp.Key, kvp.Value);
                }
            }
        }

        #endregion

        #region Alternatives

        public AlternativesResult GetAlternatives(AlternativesRequest request)
        {
            return GetAlternativesInternal(request).Result;
        }

        public Task<AlternativesResult> GetAlternativesAsync(AlternativesRequest request)
        {
            return GetAlternativesInternal(request);
        }

        protected virtual async Task<AlternativesResult> GetAlternativesInternal(AlternativesRequest request)
        {
            // Only the first provider that matches request.ProviderInfo and supports alternatives
            // is asked. When none matches, the result is empty.
            foreach (var provider in PartProviders.ToList())
            {
                if (provider is IAlternativesSearch search && provider.ProviderInfo.Equals(request.ProviderInfo))
                {
                    return await search.GetAlternativesAsync(request).ConfigureAwait(false);
                }
            }

            return AlternativesResult.Empty;
        }
        #endregion

        #region Suggestions

        public SuggestionsResult GetSuggestions(SuggestionsRequest request)
        {
            return GetSuggestionsInternal(request).Result;
        }

        public Task<SuggestionsResult> GetSuggestionsAsync(SuggestionsRequest request)
        {
            return GetSuggestionsInternal(request);
        }

        protected virtual async Task<SuggestionsResult> GetSuggestionsInternal(SuggestionsRequest request)
        {
            var results = new List<Suggestion>();
            // Every registered provider that supports suggestions is asked in turn. A null result
            // or null list is skipped, but an exception from any provider ends the call.
            var providers = PartProviders.ToList();
            foreach (var partProvider in providers)
            {
                if (partProvider is ISuggestionsSearch search)
                {
                    var searchResult = await search.GetSuggestionsAsync(request).ConfigureAwait(false);
                    if (searchResult?.Suggestions != null)
                    {
                        results.AddRange(searchResult.Suggestions);
                    }
                }
            }

            return new SuggestionsResult
            {
                Suggestions = results,
            };
        }
        #endregion

        #region IPartManager

        /// <summary>
        /// Get-only; the list object is fixed, and only its contents change.
        /// </summary>
        public IList<IPartProvider> PartProviders
        {
            get;
        }

        /// <summary>
        /// The interface sees the same list, typed as IEnumerable so that callers through the
        /// interface cannot add or remove providers.
        /// </summary>
        IEnumerable<IPartProvider> IPartManager.PartProviders => PartProviders;

        #endregion

        private void RefreshEnabledPartProviders()
        {
            var allProviders = PartProviders.ToList();
            // Without an active enterprise vault or a part catalog client, every provider is
            // enabled.
            var partCatalogClient = Config.Vaults.GetActiveEnterpriseVault()?.PartCatalogClient;
            if (partCatalogClient != null)
            {
                // A provider is enabled only when its name is among the active supplier names. The
                // HashSet uses the default string comparer, so the match is ordinal and
                // case-sensitive.
                var activePartSources = new HashSet<string>(partCatalogClient.GetActiveSuppliers().Select(item => item.Name));
                allProviders.ForEach(provider => provider.Enabled = activePartSources.Contains(provider.ProviderInfo.Name));
            }
            else
            {
                allProviders.ForEach(provider => provider.Enabled = true);
            }
        }

        private IList<IPartProvider> GetAvailablePartProvidersList()
        {
            // Waits while a server-set update is still running, so searches start only after
            // providers have their preferences and enabled flags.
            semaphore.Wait();
            try
            {
                // ToList copies the available providers under the lock, so callers can enumerate
                // them after the lock is released without clashing with later list changes.
                return PartProviders.Where(provider => provider.IsAvailable()).ToList();
            }
            finally
            {
                semaphore.Release();
            }
        }
    }
}
