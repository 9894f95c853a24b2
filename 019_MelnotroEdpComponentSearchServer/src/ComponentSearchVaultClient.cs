/*
 * Runs component searches against a search REST service when online and against a local cache when
 * offline, and fills that cache in the background. Online searches return the service response at
 * once, while continuations queue the caching of the returned documents, their item revisions,
 * folders and folder paths. They also queue, for each requested category other than the inherited
 * Guid, a scan that finds category members not yet cached. The missing ids are pushed in PageSize
 * batches onto a stack, and a one-shot timer takes one batch per pass and then rearms itself. All
 * background work runs on one scheduler shared by every instance and stops once Dispose cancels
 * the token source.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.ComponentSearch.ServerWrapper.DtoWrappers;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.Search.Common.Interfaces.Tasks;
using Melnotro.Sdk;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.Search;
using Melnotro.Sdk.DxpAppServer.Vault;
using Melnotro.Sdk.DxpAppServer.Vault.Cache;
using Melnotro.Sdk.DxpAppServer.Vault.Cache.Data.Repositories;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper
{
    // ReSharper disable once InconsistentNaming
    public class ComponentSearchVaultClient : VaultCachingClient, IDisposable
    {
        /// <summary>
        /// Used both in the Should clauses of background batch searches and as the only field
        /// returned by the category scan; its values are what end up in scheduledCategories.
        /// </summary>
        private const string FieldNameId = "IdC623975962814A5FAAD7FA1CD85DA0DB";
        /// <summary>
        /// Both the background search limit and the batch size for missing ids, so one page holds a
        /// whole batch; e.g. 65 missing ids become batches of 30, 30 and 5.
        /// </summary>
        private const int PageSize = 30;
        /// <summary>
        /// The timer is one-shot and rearmed after each pass, so passes never overlap: the next
        /// pass starts 5000 ms after the previous one ends.
        /// </summary>
        private const int BackgroundCachingPeriod = 5000/*ms*/;
        /// <summary>
        /// Static, so every instance shares it; the first instance that enables background caching
        /// creates it with its own thread count, and later instances' thread counts are not used.
        /// </summary>
        private static Melnotro.Edp.Search.Common.Interfaces.Tasks.CustomTaskScheduler backgroundScheduler;

        private readonly SearchRestClient searchClient;
        /// <summary>
        /// Offline search reads the free text from a wildcard term on this field inside an inner
        /// boolean block of the request condition.
        /// </summary>
        private const string TextFieldName = "TextC623975962814A5FAAD7FA1CD85DA0DB";
        /// <summary>
        /// Offline search reads a revision guid from a top-level strict term on this field; it is
        /// also the field read from returned documents to collect revision guids.
        /// </summary>
        private const string IdFieldName = "IdC623975962814A5FAAD7FA1CD85DA0DB";
        private readonly IRevisionCachingService revisionCachingService;
        private readonly Timer backgroundCachingTimer;
        /// <summary>
        /// Quotes each guid and doubles any single quote inside it; e.g. ["a", "b'c"] gives
        /// PARENTITEMREVISIONGUID IN ('a','b''c'), and a null entry becomes ''.
        /// </summary>
        private static string GetParentItemRevisionGuidInFilter(IEnumerable<string> parentItemRevisionGuids) => $"PARENTITEMREVISIONGUID IN ({string.Join(",", parentItemRevisionGuids.Select(m => $"'{m?.Replace("'", "''")}'"))})";
        private readonly bool isBackgroundCachingEnabled;
        /// <summary>
        /// Categories ProcessNewCategory has already scanned; it is never cleared, so a category
        /// found here is not scanned again by this instance.
        /// </summary>
        private readonly ConcurrentBag<string> newCategories = new ConcurrentBag<string>();
        /// <summary>
        /// Pending batches of category guid and up to PageSize ids; being a stack, the batch pushed
        /// last is taken first.
        /// </summary>
        private readonly ConcurrentStack<KeyValuePair<string, List<string>>> scheduledCategories = new ConcurrentStack<KeyValuePair<string, List<string>>>();
        /// <summary>
        /// Its token is passed to every background task and to the timer; Dispose cancels it and
        /// sets it to null, after which StartInBackgroundAsync starts nothing.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();
        private readonly IAfsConnectionInfo connectionInfo;
        private readonly ILogger logger;
        /// <summary>
        /// Volatile so background threads see the flag set by Dispose without delay.
        /// </summary>
        private volatile bool disposing;

        public ComponentSearchVaultClient(
                string baseDataPath,
                string serviceUrl,
                string searchServiceUrl,
                string vaultGuid,
                string vaultName,
                string userGuid,
                bool enableBackgroundCaching, 
                int backgroundCachingThreads,
                IAfsConnectionInfo connectionInfo,
                ILogger logger = null)
                : base(baseDataPath, serviceUrl, vaultGuid, vaultName, userGuid)
        {
            searchClient = new SearchRestClientSM(searchServiceUrl, "1.0");
            revisionCachingService = new RevisionFileCachingService(baseDataPath);
            this.isBackgroundCachingEnabled = enableBackgroundCaching;
            this.connectionInfo = connectionInfo;
            this.logger = logger;
            if (isBackgroundCachingEnabled)
            {
                if (backgroundScheduler == null)
                {
                    backgroundScheduler = new CustomTaskScheduler(backgroundCachingThreads, ThreadPriority.Normal);
                }

                // The state handed to the timer is the token itself, so the callback checks
                // cancellation without touching cts after Dispose has set it to null.
                backgroundCachingTimer = new Timer(BackgroundCachingTimerCallback, cts.Token, BackgroundCachingPeriod, Timeout.Infinite); // Run only once
            }
        }

        public override string SessionID
        {
            get => base.SessionID;
            // Keeps the REST client's session in step with the vault session, so searches and
            // vault calls use the same session.
            set
            {
                searchClient.SessionId = value;
                base.SessionID = value;
            }
        }

        /// <summary>
        /// Ensures a session first and clears the memory cache before the states are read.
        /// </summary>
        public void RetrieveLifeCycleStates()
        {
            MakeConnection();
            ClearMemoryCache();
            GetLifeCycleStates();
        }

        /// <summary>
        /// Online, the request goes to the service and filtersFieldFilters is not used; offline it
        /// is answered synchronously from the cache, using only the first sort field, and with no
        /// sort fields the field is empty and the order descending.
        /// </summary>
        public Task<SearchResponse> SearchAsync(SearchRequestAfsEx request, List<string> categories, CancellationToken cancellation, List<FilterGroup> filtersFieldFilters = null)
        {
            MakeConnection();

            if (!IsOfflineMode)
            {
                return SearchOnlineAsync(request, categories, cancellation);
            }

            var sortField = request.SortFields.Any() ? request.SortFields[0].Name : string.Empty;
            var sortAsc = request.SortFields.Any() && request.SortFields[0].Order == DtoSortOrder.Asc;

            return Task.FromResult(SearchByCache(request, categories, sortField, sortAsc, filtersFieldFilters));
        }

        /// <summary>
        /// Online, the tags are returned without waiting for them to be written into the cache,
        /// which happens as a background task.
        /// </summary>
        public override _ALU_TagList GetTags(string filter = "", VaultRequestOptions options = null)
        {
            if (IsOfflineMode)
            {
                return GetTagsFromCache();
            }

            var aluTags = base.GetTags(filter, options);
            StartInBackgroundAsync(cancel =>
            {
                CachingTags(aluTags);
            });
            return aluTags;
        }

        /// <summary>
        /// The flag is set before cancelling so that StartInBackgroundAsync returns at once even
        /// before the token is seen as cancelled; the shared static scheduler stays alive for other
        /// instances.
        /// </summary>
        public void Dispose()
        {
            disposing = true;
            cts?.Cancel();
            cts?.Dispose();
            cts = null;
            backgroundCachingTimer?.Dispose();
        }

        public void ClearMemoryCache()
        {
            ForgetMemCacheAll();
        }

        /// <summary>
        /// The guid list, null included, goes to the caching service as given, and the change is
        /// saved under the same write lock.
        /// </summary>
        public void MarkFoldersDirty(List<string> guids = null)
        {
            this.CachingService.UsingWithWriteLock(cachingService => {
                cachingService.MarkFoldersDirty(guids);
                cachingService.Save();
            });
        }

        public bool HasCachedComponents()
        {
            return this.CachingService.UsingWithReadLock(cachingService => cachingService.HasRevisions());
        }

        protected IRevisionCachingService RevisionCachingService => revisionCachingService;

        /// <summary>
        /// Fetches a session only when none is set; setting it through the property also updates
        /// the search client.
        /// </summary>
        private void MakeConnection()
        {
            if (string.IsNullOrEmpty(SessionID))
            {
                this.SessionID = connectionInfo.GetSessionId();
            }
        }

        /// <summary>
        /// Flattening turns the aggregate of a faulted task into one exception holding all inner
        /// exceptions before it is logged.
        /// </summary>
        private Action<Task> OnTaskFaultedContinuation => task =>
        {
            LogException(task.Exception?.Flatten());
        };

        /// <summary>
        /// Returns an already completed task instead of starting work when disposing, when
        /// background caching is off or when the token is missing or cancelled, so callers can
        /// await the result either way; with caching off, online results are never cached.
        /// </summary>
        private Task StartInBackgroundAsync(Action<CancellationToken> action, bool highPriority = false)
        {
            if (disposing || !isBackgroundCachingEnabled)
            {
                return Task.FromResult(0);
            }

            // Dispose may set cts to null on another thread, so the token is read once and checked
            // before use.
            var token = cts?.Token;
            if (token == null || token.Value.IsCancellationRequested)
            {
                return Task.FromResult(0);
            }

            var cancellationToken = token.Value;
            var task = Task.Factory.StartNew(() => { action.Invoke(cancellationToken); },
                cancellationToken,
                TaskCreationOptions.None,
                backgroundScheduler);

            if (highPriority)
            {
                backgroundScheduler.Prioritize(task);
            }

            // Only faults are logged; the continuation runs on the same shared scheduler and is
            // dropped once the token is cancelled.
            task.ContinueWith(OnTaskFaultedContinuation, cancellationToken, TaskContinuationOptions.OnlyOnFaulted, backgroundScheduler);
            return task;
        }

        /// <summary>
        /// Overload for async work: the outer task only runs the action to obtain the inner task,
        /// and the returned task finishes when the inner one does.
        /// </summary>
        private Task StartInBackgroundAsync(Func<CancellationToken, Task> action, bool highPriority = false)
        {
            Task inner = null;
            var outer = StartInBackgroundAsync(cancel => { inner = action(cancel); }, highPriority);
            // If the outer task was skipped or cancelled, inner is still null and the outer task
            // itself is unwrapped, so the result never waits on a task that was never created.
            var task = outer.ContinueWith(t => inner ?? t, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
            // Logs faults of the inner async work, which the continuation inside the other
            // overload cannot see because that one only watches the outer task.
            task.ContinueWith(OnTaskFaultedContinuation, TaskContinuationOptions.OnlyOnFaulted);
            return task;
        }

        /// <summary>
        /// Each pass awaits the whole background caching run, inner awaits included, and only then
        /// rearms the timer; exceptions are caught here, since nothing awaits this callback.
        /// </summary>
        private async void BackgroundCachingTimerCallback(object state)
        {
            var cancellationToken = (CancellationToken) state;
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            try
            {
                await StartInBackgroundAsync(async cancel =>
                {
                    await BackgroundDataCaching(cancel).ConfigureScheduler(backgroundScheduler);
                }).ConfigureAwait(false);
                // After cancellation the timer is not rearmed, so no further passes are scheduled.
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }
                backgroundCachingTimer.Change(BackgroundCachingPeriod, Timeout.Infinite);
            }
            catch (Exception err)
            {
                LogException(err);
                // A failed pass is logged, and caching goes on with the next one.
                if (!cancellationToken.IsCancellationRequested)
                {
                    backgroundCachingTimer.Change(BackgroundCachingPeriod, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// One pass handles at most one batch; it returns without searching when cancelled, without
        /// a session, offline or when the stack is empty.
        /// </summary>
        private async Task BackgroundDataCaching(CancellationToken cancellationToken)
        {
            MakeConnection();
            if (cancellationToken.IsCancellationRequested || 
                string.IsNullOrEmpty(SessionID) || 
                IsOfflineMode || 
                !scheduledCategories.Any() ||
                !scheduledCategories.TryPop(out var categoryConstraint))
            {
                return;
            }

            // Matches latest-revision components of the batch's category, and opens a Must block
            // that the batch ids fill with Should clauses.
            var condition = new SearchConditionBuilder()
                .Must.MatchStrict("ContentType", "Component")
                .Must.MatchStrict("LatestRevision", "1")
                .Must.MatchStrict("ComponentType", categoryConstraint.Key)
                .Must.MatchBlock();

            // Each id adds a Should clause inside the block, so the block matches documents
            // carrying any one of the batch's ids.
            categoryConstraint.Value.ForEach(m =>
                {
                    condition = condition.Should.MatchStrict(FieldNameId, m);
                });

            var request = new SearchRequest
            {
                Start = 0,
                Limit = PageSize,
                Condition = condition.End.Done(new SearchServiceRestRuleProcessorEx()).WithoutSoftDeleted(),
                IncludeFacets = false
            };

            var response = await searchClient.SearchAsync(request, cancellationToken).ConfigureScheduler(backgroundScheduler);
            await CachingSearchResult(cancellationToken, response.Documents).ConfigureScheduler(backgroundScheduler);
        }

        /// <summary>
        /// Changes the caller's request condition to exclude soft-deleted items before sending it,
        /// and returns the response task without waiting for any caching.
        /// </summary>
        private Task<SearchResponse> SearchOnlineAsync(SearchRequestAfsEx request, List<string> categories, CancellationToken cancellation)
        {
            MakeConnection();

            request.Condition = request.Condition.WithoutSoftDeleted();
            var searchResponse = searchClient.SearchAsync(request.Base(), cancellation);

            // Caching runs only after a successful search and is marked high priority, ahead of
            // the category scans queued below.
            searchResponse.ContinueWith(t => StartInBackgroundAsync(async cancel =>
                {
                    await CachingSearchResult(cancel, t.Result.Documents, true).ConfigureScheduler(backgroundScheduler);
                }, true),
                TaskContinuationOptions.OnlyOnRanToCompletion);

            // Category scans are skipped when the request asks to ignore categories, and a
            // category equal to the inherited Guid is never scanned.
            if (!request.IgnoreCategoriesProcessing)
            {
                categories?.ForEach(m =>
                {
                    if (m != Guid)
                    {
                        searchResponse.ContinueWith(t => StartInBackgroundAsync(async cancel =>
                            {
                                // Uses the caller's cancellation token instead of the background
                                // one, so cancelling the search request also stops its category
                                // scan.
                                await ProcessNewCategory(m, cancellation).ConfigureScheduler(backgroundScheduler);
                            }),
                            TaskContinuationOptions.OnlyOnRanToCompletion);
                    }
                });
            }

            return searchResponse;
        }

        /// <summary>
        /// Pulls the free text and the revision guid from the request condition, passes an empty
        /// category list when none is given, and tells the cache whether the sort field is a typed
        /// parameter; total is set inside the read lock.
        /// </summary>
        private SearchResponse SearchByCache(SearchRequest request,
                                List<string> categories,
                                string sortField,
                                bool sortAsc,
                                List<FilterGroup> parameterFilterGroups = null)
        {
            IList<DtoFacetCounter> categoryFacetValues = null;
            var total = 0;

            // Category facets are read only when the request asks for them, and GetCategories is
            // called without any of the request's conditions.
            if (request.IncludeFacets)
            {
                categoryFacetValues = GetCategoriesFromCache();
            }

            var parametricFilters = parameterFilterGroups?.Select(ConvertToParametricFilterDto).ToList();

            IEnumerable<DtoScoredDocument> documents = CachingService.UsingWithReadLock(cachingService =>
            {
                // A condition that is not a boolean query becomes null here, and both extracted
                // values are then empty strings.
                var booleanQuery = request.Condition as DtoSearchConditionBooleanQuery;
                if (parametricFilters == null || !parametricFilters.Any())
                {
                    return cachingService.GetDocuments(GetTextFieldValueFromRequest(booleanQuery),
                        GetRevisionGuidFromRequest(booleanQuery),
                        categories ?? new List<string>(),
                        sortField,
                        sortAsc,
                        ParameterIsTyped(sortField, out var _),
                        request.Start,
                        request.Limit,
                        out total);
                }
                else
                {
                    return cachingService.GetDocumentsParametric(
                        parametricFilters,
                        GetTextFieldValueFromRequest(booleanQuery),
                        GetRevisionGuidFromRequest(booleanQuery),
                        categories ?? new List<string>(),
                        sortField,
                        sortAsc,
                        ParameterIsTyped(sortField, out var _),
                        request,
                        request.Start,
                        request.Limit,
                        out total);
                }
            });

            // A facet array is built only when there is at least one counter; otherwise
            // FacetedCounters is null rather than empty.
            var facetedCounters = categoryFacetValues != null && categoryFacetValues.Any() ? new[]
            {
                new DtoFacet
                {
                    FacetName = "ComponentType",
                    Counters = categoryFacetValues.ToArray()
                }
            } : null;

            return new SearchResponse
            {
                Documents = documents != null ? documents.ToArray() : null,
                Total = total,
                FacetedCounters = facetedCounters
            };
        }

        /// <summary>
        /// Uses only the first value of the group, so a group with no values throws; the last
        /// argument is true only for an Equal condition.
        /// </summary>
        private ParametricFilterDto ConvertToParametricFilterDto(FilterGroup filterGroup)
        {
            var filterParameterValue = filterGroup.Values.First();
            var scalarValue = filterParameterValue.Value;
            double? normalizedScalarValue = null;
            if (ParameterIsTyped(filterGroup.Id, out var typeGuid))
            {
                var unit = UnitsHelper.GetUnitByParameterTypeId(typeGuid);
                // For a typed parameter, the value is parsed with the unit of its type and, if
                // there is no unit or that fails, without a unit; normalizedScalarValue stays null
                // when untyped or unparsable.
                if ((unit != null && 
                            DimValue.TryParse(scalarValue, unit.Id, out var valueWithUnit)) ||
                    DimValue.TryParse(scalarValue, out valueWithUnit))
                {
                    normalizedScalarValue = valueWithUnit.Value;
                }
            }

            var parametricFilter = new ParametricFilterDto(filterGroup.Id,
                scalarValue,
                normalizedScalarValue,
                filterParameterValue.EqualityCondition == EqualityCondition.Equal);
            return parametricFilter;
        }

        /// <summary>
        /// Returns false for a null or empty id, so an empty sort field is never typed; the id is
        /// decoded before the check.
        /// </summary>
        private bool ParameterIsTyped(string parameterId, out string typeGuid)
        {
            typeGuid = null;
            if (string.IsNullOrEmpty(parameterId))
            {
                return false;
            }

            return VaultTypedParameterFieldHelper.IsTyped(ParameterUtils.DecodeVaultParamName(parameterId), out var name, out typeGuid);
        }

        /// <summary>
        /// Searches only boolean blocks that sit directly inside the top-level query, and the first
        /// wildcard term on TextFieldName wins.
        /// </summary>
        private string GetTextFieldValueFromRequest(DtoSearchConditionBooleanQuery requestCondition)
        {
            if (requestCondition == null)
            {
                return string.Empty;
            }

            foreach (var block in requestCondition.Items.Select(m => m.Item))
            {
                if (block is DtoSearchConditionBooleanQuery innerBlock)
                {
                    foreach (var item in innerBlock.Items)
                    {
                        if (item.Item is DtoSearchConditionWildcardQuery ftsItem &&
                            ftsItem.Term.Field == TextFieldName)
                        {
                            return ftsItem.Term.Value;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks only at top-level strict terms; the first one on IdFieldName is returned.
        /// </summary>
        private string GetRevisionGuidFromRequest(DtoSearchConditionBooleanQuery requestCondition)
        {
            if (requestCondition == null)
            {
                return string.Empty;
            }

            foreach (var block in requestCondition.Items.Select(m => m.Item))
            {
                if(block is DtoSearchConditionStrictQuery strictQuery &&
                    strictQuery.Term.Field == IdFieldName)
                {
                    return strictQuery.Term.Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Collects revision guids from the documents, fetches links whose parent is one of them,
        /// loads the linked child and original revisions and their folders, resolves folder paths,
        /// and last stores the documents; when no link is found it returns before storing any
        /// document.
        /// </summary>
        private async Task CachingSearchResult(CancellationToken cancellationToken, DtoScoredDocument[] searchResultsDocuments, bool highPriority = false)
        {
            if (cancellationToken.IsCancellationRequested || searchResultsDocuments == null || !searchResultsDocuments.Any())
            {
                return;
            }

            // Substring(2) drops the first two characters of each id value, so a value shorter
            // than two characters throws ArgumentOutOfRangeException.
            var revisionGuids = searchResultsDocuments.SelectMany(m => m.Fields).Where(m => m.Name == IdFieldName).Select(m => m.Value.Substring(2)).ToList();
            if (revisionGuids.Any())
            {
                var revisionGuidInParent = GetParentItemRevisionGuidInFilter(revisionGuids);
                //Caching new revisions
                var parentRevisionLinks = GetItemRevisionLinks(revisionGuidInParent).ToList();

                if (cancellationToken.IsCancellationRequested || !parentRevisionLinks.Any())
                {
                    return;
                }

                // The keys are the child guids united with the original guids, with duplicates
                // removed by Union; each revision's GUID is its key, and the last delegate fetches
                // revisions for a list of guids.
                var revisions = ExecuteWithMemCache<ALU_ItemRevision>(
                        parentRevisionLinks.Select(m => m.ChildItemRevisionGUID).Union(revisionGuids).Select(m => (object)m).ToList(),
                        m => ((ALU_Object)m).GUID,
                        (client, guids) => client.GetItemRevisions(guids.Select(m => (string)m).ToList()).ToList()).ToList();

                var folderGuids= revisions.Select(m => m.FolderGUID).Distinct().ToList();
                GetFolders(folderGuids.GenerateSqlInClause("GUID"));

                // Revisions of one content type and revisions whose CreatedAt is DateTime.MinValue
                // are left out of folder path resolution.
                var addedRevisionGuids = revisions.Where(m => m.ContentTypeGUID != "CB3C11C4-E317-11DF-B822-12313F0024A2" && m.CreatedAt > DateTime.MinValue).Select(r => r.GUID);
                await revisionCachingService.GetRevisionsFolderPathAsync(this, addedRevisionGuids, backgroundScheduler, highPriority).ConfigureScheduler(backgroundScheduler);
            }

            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Storing the documents is one more background task; if StartInBackgroundAsync skips
            // it, the await completes at once.
            await StartInBackgroundAsync(cancel => { CachingScoredDocuments(cancel, searchResultsDocuments); }).ConfigureScheduler(backgroundScheduler);
        }

        /// <summary>
        /// The cached tags are copied into a new list while the read lock is held.
        /// </summary>
        private _ALU_TagList GetTagsFromCache()
        {
            return this.CachingService.UsingWithReadLock(cachingService =>
            {
                var aluTagList = new _ALU_TagList();
                foreach (var tag in cachingService.GetTags())
                {
                    aluTagList.Add(tag);
                }
                return aluTagList;
            });
        }

        private IEnumerable<string> GetDocumentGuidsFromCache(string categoryGuid)
        {
            return CachingService.UsingWithReadLock(cachingService => cachingService.GetDocumentGuids(categoryGuid));
        }

        private List<DtoFacetCounter> GetCategoriesFromCache()
        {
            return CachingService.UsingWithReadLock(cachingService => (cachingService.GetCategories()).Select(m => new DtoFacetCounter
            {
                Value = m.Key,
                Count = m.Value
            }).ToList());
        }

        /// <summary>
        /// Each document is added and saved under its own write lock, so readers can get in between
        /// documents and cancellation stops the loop between them.
        /// </summary>
        private void CachingScoredDocuments(CancellationToken cancellationToken, DtoScoredDocument[] searchResultsDocuments)
        {
            foreach (var dtoScoredDocument in searchResultsDocuments)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                this.CachingService.UsingWithWriteLock(cachingService =>
                {
                    cachingService.AddIfNotExists(dtoScoredDocument);
                    cachingService.Save();
                });
            }
        }

        /// <summary>
        /// All tags are added under one write lock and saved once.
        /// </summary>
        private void CachingTags(_ALU_TagList aluTags)
        {
            this.CachingService.UsingWithWriteLock(cachingService =>
            {
                foreach (var tag in aluTags)
                {
                    cachingService.AddIfNotExists(tag);
                }
                cachingService.Save();
            });
        }

        /// <summary>
        /// Searches every latest-revision component id of the category with only FieldNameId
        /// returned, removes the ids already cached, and pushes the rest in PageSize batches for
        /// the timer passes.
        /// </summary>
        private async Task ProcessNewCategory(string categoryGuid, CancellationToken cancellationToken)
        {
            if (newCategories.Any(s => s == categoryGuid))
            {
                return;
            }

            newCategories.Add(categoryGuid);
            var query = new SearchConditionBuilder()
                .Must.MatchStrict("ContentType", "Component")
                .Must.MatchWildcard("Id", "r_")
                .Must.MatchStrict("LatestRevision", "1")
                .Must.MatchStrict("ComponentType", categoryGuid)
                .Done(new SearchServiceRestRuleProcessorEx());

            DtoScoredDocument[] textResponse = (await searchClient.SearchAsync(new SearchRequest
                    {
                        Start = 0,
                        Limit = Int32.MaxValue,
                        Condition = query.WithoutSoftDeleted(),
                        IncludeFacets = false,
                        ReturnFields = new[]{ FieldNameId }
                    }, cancellationToken)
                    .ConfigureScheduler(backgroundScheduler))
                .Documents;

            // Lazily evaluated; null when the response has no documents, in which case nothing is
            // pushed.
            var searchedCategoryElements = textResponse?.SelectMany(m => m.Fields).Where(m => m.Name == FieldNameId).Select(m => m.Value);

            var cachedCategoryElements = GetDocumentGuidsFromCache(categoryGuid);
            // Except also removes duplicates; index divided by PageSize groups indexes 0 to 29
            // into batch 0 and 30 to 59 into batch 1, and being pushed onto a stack the last batch
            // is taken first.
            searchedCategoryElements?.Except(cachedCategoryElements).Select((x, i) => new { Index = i, Value = x })
                    .GroupBy(x => x.Index / PageSize)
                    .Select(x => x.Select(v => v.Value).ToList())
                    .ToList()
                    .ForEach(m => scheduledCategories.Push(new KeyValuePair<string, List<string>>(categoryGuid, m)));
        }

        /// <summary>
        /// Exceptions are only written at debug level, and only when a logger was given.
        /// </summary>
        private void LogException(Exception e)
        {
            logger?.Debug(e);
        }
    }
}
