/*
 * Builds a search-index query from a keyword and filters, fetches result pages from a server, and
 * turns server facets into filter groups. The private constructor sets Offset, PageSize and the
 * index content type and id prefix, and the public constructors then build Query from those
 * values. GetPageAsync calls DoGetPageAsync, which sends the derived class's request through the
 * request runner, updates TotalFound and Offset, and hands the raw result to the derived class for
 * conversion. Derived classes also supply the facet field accessors that Convert uses to build
 * SearchSourceFilters, and the shared query and caching helpers work on their behalf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Classes;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.CachingClients;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.Search;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using ParameterUtils = Melnotro.Edp.ComponentSearch.ServerWrapper.Utils.ParameterUtils;


namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    /// <summary>
    /// Paging state lives in Offset and TotalFound, which each fetched page advances. Request and
    /// PageSize are replaced when grouping columns force a full fetch.
    /// </summary>
    internal abstract class AbstractServerSearchResultEnumerator<TQuery, TResult, TRequest, TFilterField>
        : ISearchResultEnumerator where TResult : IRequestResult
    {
        /// <summary>
        /// Default sort field, used descending when no sort descriptions are given or a description
        /// has an empty ParamName.
        /// </summary>
        protected const string ScoreField = "<score>";
        /// <summary>
        /// DoGetPageAsync looks for this text in an exception message or its inner exception's
        /// message and returns a PageSizeTooLarge error page instead of rethrowing.
        /// </summary>
        private const string PageSizeTooLargeError = "Input PageSize too large. Should less than or equal to 10000";
        /// <summary>
        /// GetName, GetValues and GetSupportRange read one facet field for Convert(IList) and
        /// BuildFilterGroup.
        /// </summary>
        protected abstract string GetName(TFilterField field);
        protected abstract IEnumerable<ParameterValue> GetValues(TFilterField field);
        protected abstract bool GetSupportRange(TFilterField field, out string minValue, out string maxValue);
        protected abstract void CachingFolders(TResult searchResult);
        /// <summary>
        /// Called by DoGetPageAsync after TotalFound and Offset have been updated from the same
        /// result.
        /// </summary>
        protected abstract SearchResultPage Convert(TResult result);
        /// <summary>
        /// A new request is created for every page, after Offset has been advanced by the page
        /// before it.
        /// </summary>
        protected abstract TRequest CreateRequest();
        protected abstract TResult SendRequest(TRequest request, CancellationToken cancellationToken);
        /// <summary>
        /// ApplyFiltersAsync wraps this synchronous call in a completed task.
        /// </summary>
        protected abstract ISearchResultEnumerator ApplyFilters(FiltersToApply availableFilters);

        protected IServerSearchSource Source { get; }

        /// <summary>
        /// Recursively converts a category tree, adding one to the level at each depth: roots get
        /// 0, their children 1, grandchildren 2.
        /// </summary>
        private static CategoryValue Convert(HierarchyNode node, string uniqueServerId, int level) => new CategoryValue
            (
                node.Path, uniqueServerId,
                level,
                node.Name,
                node.Children.Select(n => Convert(n, uniqueServerId, level + 1)),
                node.Count,
                false
                );

        /// <summary>
        /// Returns null only when both filterFields and totalCount are null. If only filterFields
        /// is null, the result has no groups, no categories and the given count. Groups are keyed
        /// by decoded name, so a later field with the same decoded name replaces an earlier one.
        /// Each category field replaces the categories set, so only the last one is kept.
        /// </summary>
        protected SearchSourceFilters? Convert(IList<TFilterField> filterFields, int? totalCount = null)
        {
            var filterGroup = new Dictionary<string, FilterGroup>();
            var categories = EmptySet;
            if (filterFields == null)
            {
                return totalCount == null ? (SearchSourceFilters?)null : new SearchSourceFilters(filterGroup, EmptySet, totalCount);
            }
            foreach (var field in filterFields)
            {
                var name = GetName(field);
                var values = GetValues(field).ToArray();

                // Text-typed parameters never become facets. For dynamic parameters, the type the
                // helper reports replaces the decoded name.
                var decoded = ParameterUtils.DecodeVaultParamName(name);
                string type;
                if (VaultTypedParameterFieldHelper.IsText(decoded, out type))
                {
                    continue;
                }
                if (VaultTypedParameterFieldHelper.IsDynamic(decoded, out type))
                {
                    decoded = type;
                }
                // A category field is parsed into a hierarchy for the categories set. It becomes a
                // facet group only when the request asks for categories in facets, and it is never
                // handled as an ordinary parameter.
                if (ServerComponentInfo.IsCategoryParameter(decoded))
                {
                    var hierarchyNodes = HierarchyNode.Parse(values).ToArray();
                    categories = new HashSet<CategoryValue>(hierarchyNodes.Select(n => Convert(n, Source.UniqueId, 0)));

                    if (Request.IncludeCategoryInFacets)
                    {
                        // calculate counter for category from subcategories
                        var categoryParameterValues = categories.Select(x =>
                            new ParameterValue(x.Value, x.ResultsCount.GetValueOrDefault())).ToArray();
                        // The display name becomes the group's label, and an empty type GUID is
                        // passed in place of a real one.
                        var decodedCategoryName = ParameterUtils.GetDisplayName(decoded);
                        
                        filterGroup[decoded] = BuildFilterGroup(categoryParameterValues, field, name, decodedCategoryName, string.Empty, type);
                    }
                    continue;
                }

                if (!ParameterUtils.IsDisplayed(decoded))
                {
                    // do not display system fields
                    continue;
                }

                string hrid;
                string typeGuid;
                // For a typed parameter, the label becomes the hrid plus the unit label in
                // parentheses, so hrid "Voltage" with unit label "V" gives "Voltage (V)". The hrid
                // is passed on as the type.
                if(VaultTypedParameterFieldHelper.IsTyped(decoded, out hrid, out typeGuid))
                {
                    decoded = GetDecodedName(hrid, typeGuid);
                    type = hrid;
                }

                var filter = BuildFilterGroup(values, field, name, decoded, typeGuid, type);

                // Overwrites any earlier group with the same decoded name.
                filterGroup[decoded] = filter;
            }
            return new SearchSourceFilters(filterGroup, categories, totalCount);
        }

        private string GetDecodedName(string hrid, string typeGuid) => hrid + " (" + UnitsHelper.GetUnitLabelByParameterTypeGuid(typeGuid) + ")";

        /// <summary>
        /// Each facet value becomes a filter value that uses the value text as both id and label
        /// and keeps its count. Fields with range support get a range group with numeric bounds;
        /// other fields get a plain group with the default descriptor.
        /// </summary>
        private FilterGroup BuildFilterGroup(ParameterValue[] values, TFilterField filterField, string parameterId, string decoded, string typeGuid, string hrid)
        {
            var isDigital = false;
            FilterGroup filter;
            var parameterFilterValues = values.Select(v => new ParameterFilterValue(v.Value, v.Value, v.Count));
            string min, max;
            if (GetSupportRange(filterField, out min, out max))
            {
                isDigital = true;
                double minValue;
                double maxValue;
                // When both reported bounds parse as numbers they are used directly, and isDigital
                // stays true.
                if (Utils.Utils.TryParseDouble(min, out minValue) && Utils.Utils.TryParseDouble(max, out maxValue))
                {
                    minValue = minValue;
                    maxValue = maxValue;
                }
                else
                {
                    // Otherwise the bounds come from the values. Failed parses become null, and
                    // nulls sort first, so with values "10", "abc", "5" the order is null, 5, 10.
                    // That gives min 0 (null's default), max 10, and isDigital false. With no
                    // values the bounds are negative and positive infinity.
                    var optionalDoubleValues = values
                        .Select(parameterValue => ParseValue(parameterValue, ref isDigital))
                        .OrderBy(x => x)
                        .ToList();
                    minValue = optionalDoubleValues.Any() ? optionalDoubleValues.First().GetValueOrDefault() : double.NegativeInfinity;
                    maxValue = optionalDoubleValues.Any() ? optionalDoubleValues.Last().GetValueOrDefault() : double.PositiveInfinity;
                }
                var unit = UnitsHelper.GetUnitByParameterTypeId(typeGuid);
                // The group is numeric if every value parsed or a unit exists for the type GUID;
                // otherwise it is text.
                var valueDescriptor = new ValueDescriptor(isDigital || unit != null ? ValueKind.Digital : ValueKind.Text, unit);
                filter = new FilterGroup(parameterId, decoded, hrid, true, parameterFilterValues, minValue, maxValue,
                    true, valueDescriptor);
            }
            else
            {
                filter = new FilterGroup(parameterId, decoded, hrid, true,
                        parameterFilterValues, ValueDescriptor.Default);
            }
            
            return filter;
        }

        /// <summary>
        /// Returns the parsed number. On failure it returns null and clears isDigital, which is
        /// never set back to true, so one unparseable value marks the whole field as non-numeric.
        /// </summary>
        private double? ParseValue(ParameterValue x, ref bool isDigital)
        {
            double res;
            if (Utils.Utils.TryParseDouble(x.Value, out res))
            {
                return res;
            }
            isDigital = false;
            return null;
        }

        /// <summary>
        /// A null or empty input gives a single descending sort on the score field. Otherwise each
        /// description adds one field. With useFullFieldName the field is ParamName, or the score
        /// field when that is empty; without it the Header display name is mapped to a field name.
        /// The order is ascending only when IsSortedAscending is explicitly true; null or false
        /// means descending.
        /// </summary>
        protected List<DtoSortSearchField> ParseSortDescriptions(IEnumerable<CustomColumnSortDescription> sortDescriptions, bool useFullFieldName)
        {
            var nonNullSortDescriptions = sortDescriptions != null ? sortDescriptions.ToList() : null;
            if (nonNullSortDescriptions == null || !nonNullSortDescriptions.Any())
            {
                return new List<DtoSortSearchField> { new DtoSortSearchField(ScoreField, DtoSortOrder.Descending) };
            }

            var fields = new List<DtoSortSearchField>();
            foreach (var sortDescription in nonNullSortDescriptions)
            {
                var fieldName = useFullFieldName ?(string.IsNullOrEmpty(sortDescription.ParamName) ? ScoreField : sortDescription.ParamName)
                                                 : ParameterUtils.GetFieldNameByDisplayName(sortDescription.Header);
                fields.Add(new DtoSortSearchField(fieldName, sortDescription.IsSortedAscending.HasValue && sortDescription.IsSortedAscending.Value ? DtoSortOrder.Ascending : DtoSortOrder.Descending));
            }

            return fields;
        }

        protected IRuleProcessor<TQuery> QueryProcessor { get; }
        protected ServerRelatedDetails ServerRelatedDetails { get; }
        protected VaultClient VaultClient { get; }
        protected ProjectsClient ProjectsClient { get; }
        protected TQuery Query { get; }
        /// <summary>
        /// GetPageAsync replaces this with a copy that uses page size 1000 when grouping columns
        /// are present.
        /// </summary>
        public SearchRequest Request { get; private set; }

        /// <summary>
        /// Number of items received so far, advanced by each result's Count.
        /// </summary>
        protected int Offset { get; private set; }
        protected int PageSize { get; private set; }

        protected bool IsOffline { get; }

        protected string ContentType { get; private set; }
        protected string Prefix { get; private set; }

        /// <summary>
        /// Shared request for revision lookups: empty keyword, page size 1 and no sort
        /// descriptions, so GetPageAsync always takes the single-page path for it.
        /// </summary>
        private static readonly SearchRequest RevisionRequest = new SearchRequest(string.Empty, 1, new FiltersToApply(null, null, true), false,
            new List<CustomColumnSortDescription>(), false, false);

        public long? TotalFound { get; private set; }
        /// <summary>
        /// Before the first page TotalFound is null and counts as long.MaxValue, so the search can
        /// resume. For example, with TotalFound 2500 and 1000-item pages, Offset goes 1000, 2000,
        /// 2500, and the search then stops.
        /// </summary>
        public bool CanResumeSearch => Offset < TotalFound.GetValueOrDefault(long.MaxValue);

        /// <summary>
        /// Runs before the public constructors' bodies, so ContentType and Prefix are set before
        /// Convert builds Query from them. A null source gives IsOffline false and content type
        /// "Component".
        /// </summary>
        private AbstractServerSearchResultEnumerator(IRuleProcessor<TQuery> queryProcessor, IServerSearchSource source,
            ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient, 
            ProjectsClient projectsClient, int pageSize)
        {
            Source = source;
            QueryProcessor = queryProcessor;
            ServerRelatedDetails = serverRelatedDetails;
            VaultClient = vaultClient;
            ProjectsClient = projectsClient;
            Offset = 0;
            PageSize = pageSize;
            IsOffline = source?.IsOffline ?? false;
            InitializeRequestParameters(source);
        }

        /// <summary>
        /// availableFilters, when given, replaces the request's own filters for building the query.
        /// </summary>
        protected AbstractServerSearchResultEnumerator(IRuleProcessor<TQuery> queryProcessor, IServerSearchSource source,
            ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient, 
            ProjectsClient projectsClient, SearchRequest request, FiltersToApply? availableFilters = null)
            : this(queryProcessor, source, serverRelatedDetails, vaultClient, projectsClient, request.PageSize)
        {
            Request = request;
            Query = Convert(queryProcessor, request.Keyword, availableFilters ?? request.Filters);
        }

        /// <summary>
        /// Finds one revision by its GUID, as a one-item search.
        /// </summary>
        protected AbstractServerSearchResultEnumerator(IRuleProcessor<TQuery> queryProcessor, IServerSearchSource source,
            ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient,
            ProjectsClient projectsClient, RevisionSearchRequest request)
            : this(queryProcessor, source, serverRelatedDetails, vaultClient, projectsClient, RevisionRequest.PageSize)
        {
            // Only the revision GUID is taken from the incoming request; paging and sorting come
            // from RevisionRequest.
            Request = RevisionRequest;
            Query = Convert(queryProcessor, request.RevisionGuid);
        }

        /// <summary>
        /// With any grouping column, the enumerator switches to 1000-item pages and fetches until
        /// CanResumeSearch fails. It keeps the first page and appends the items of later pages. If
        /// a later page has an error, its error code is set on the accumulated page and fetching
        /// stops. If nothing remains to fetch before the loop, a placeholder page with null
        /// contents is returned. Without grouping, each call returns one page starting at Offset.
        /// </summary>
        public async Task<SearchResultPage> GetPageAsync(CancellationToken cancellationToken)
        {
            if (Request.SortDescriptions.Any(sd => sd.IsGroupingColumn))
            {
                PageSize = 1000;
                Request = new SearchRequest(Request.Keyword, PageSize, Request.Filters, Request.IncludeFiltersInResult,
                    Request.SortDescriptions, Request.IncludeCategoryInFacets, Request.IgnoreCategoriesProcessing);
                var firstIteration = true;
                var resultPage = new SearchResultPage(null, Request, null);
                while (CanResumeSearch)
                {
                    if (firstIteration)
                    {
                        resultPage = await DoGetPageAsync(cancellationToken).ConfigureAwait(false);
                        firstIteration = false;
                    }
                    else
                    {
                        var nextPage = await DoGetPageAsync(cancellationToken).ConfigureAwait(false);
                        if (nextPage.ErrorCode == SearchResultErrorCode.None)
                        {
                            resultPage.ConcatMoreItems(nextPage.Items);
                        }
                        else
                        {
                            resultPage.SetErrorCode(nextPage.ErrorCode);
                            break;
                        }
                    }
                }

                return resultPage;
            }

            return await DoGetPageAsync(cancellationToken);
        }

        private async Task<SearchResultPage> DoGetPageAsync(CancellationToken cancellationToken)
        {
            try
            {
                // SendRequest runs through the request runner with a freshly created request.
                // TotalFound is overwritten by every page.
                var requestResult = await ServerRelatedDetails.RequestRunner.ExecuteAsync<TRequest, TResult>(SendRequest, CreateRequest(), cancellationToken)
                    .ConfigureAwait(false);
                TotalFound = requestResult.TotalCount;
                Offset += requestResult.Count;
                return Convert(requestResult);
            }
            catch (Exception exception)
            {
                // Only the page-size error becomes an error page, and it leaves Offset and
                // TotalFound unchanged; every other exception propagates to the caller.
                if ((exception.Message.Contains(PageSizeTooLargeError)) ||
                    (exception.InnerException != null && exception.InnerException.Message.Contains(PageSizeTooLargeError)))
                {
                    return SearchResultPage.CreateErrorPageResult(SearchResultErrorCode.PageSizeTooLarge, Request);
                }
                else
                {
                    throw;
                }
            }
        }

        public Task<ISearchResultEnumerator> ApplyFiltersAsync(FiltersToApply availableFilters)
        {
            return Task.FromResult(ApplyFilters(availableFilters));
        }

        /// <summary>
        /// Changes only PageSize. Request.PageSize is left as it was, and the grouping path in
        /// GetPageAsync sets 1000 regardless.
        /// </summary>
        public void UpdatePageSize(int newPageSize)
        {
            PageSize = newPageSize;
        }

        /// <summary>
        /// Shared default categories set for Convert when no category field is present.
        /// </summary>
        private static readonly ISet<CategoryValue> EmptySet = new HashSet<CategoryValue>();

        /// <summary>
        /// Puts all values as Should matches inside one required block; with categories A and B
        /// that gives one Must block holding A and B. No values leaves the builder unchanged.
        /// </summary>
        private static IRootConditionBuilder CreateFilterCondition(IRootConditionBuilder builder, string name, IEnumerable<string> values)
        {
            IBlockConditionBuilder<IRootConditionBuilder> block = null;
            foreach (var v in values)
            {
                if (block == null)
                {
                    block = builder.Must.MatchBlock();
                }
                block = block.Should.MatchStrict(name, v);
            }
            return block?.End ?? builder;
        }

        // unexpected behavior on server:
        // in case of filtering value (parameter range) for EqualityCondition=Exclude we expect objects that MUST NOT
        // contain field ranged in Filter; but server provides objects which MUST contain
        // this field, but not equals to values provided in filter
        // i.e. filtered values exclude
        private static IRootConditionBuilder CreateFilterCondition(IRootConditionBuilder builder, string name, IEnumerable<ParameterFilterValue> values)
        {
            IBlockConditionBuilder<IRootConditionBuilder> block = null;
            foreach (var v in values)
            {
                switch (v.EqualityCondition)
                {
                    case EqualityCondition.Includes:
                        if (block == null)
                        {
                            block = builder.Must.MatchBlock();
                        }
                        block = block.Should.MatchStrict(name, v.Value);
                        break;
                    case EqualityCondition.Excludes:
                        if (block == null)
                        {
                            block = builder.Must.MatchBlock();
                        }
                        block = block.MustNot.MatchStrict(name, v.Id.ToString());
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return block?.End ?? builder;
        }

        private static IRootConditionBuilder CreateFilterCondition(IRootConditionBuilder builder, string name, double min, double max)
        {
            return builder.Must.MatchRange(name, min, max);
        }

        private TQuery Convert(IRuleProcessor<TQuery> processor, string request, FiltersToApply availableFilters)
        {
            var builder = new SearchConditionBuilder().Must.MatchStrict("ContentType", ContentType)
                .Must.MatchWildcard("Id", Prefix).Must.MatchBlock();
            if (!string.IsNullOrWhiteSpace(request))
            {
                IList<ElectronicUnitsProcessor.UnitVariant> parsedRequests;
                // Unit variants are only tried online. The call can change request through ref,
                // and the leftover text is checked below.
                if (!IsOffline && ElectronicUnitsProcessor.TryGetAllUnitVariants(ref request, availableFilters.Categories, out parsedRequests))
                {
                    var b2 = builder.Must.MatchBlock();
                    foreach (var variant in parsedRequests)
                    {
                        // Strict variants are matched in lower case on Text, while the other
                        // variants are matched as wildcards.
                        b2 = variant.IsStrict ? b2.Should.MatchStrict("Text", variant.Text.ToLowerInvariant()) : b2.Should.MatchWildcard("Text", variant.Text);
                    }

                    builder = b2.End;
                    // Any keyword text left after the unit variants are taken out must also match
                    // Text or DynamicData by wildcard, in its own required block.
                    if (!string.IsNullOrWhiteSpace(request))
                    {
                        b2 = builder.Must.MatchBlock();
                        b2 = b2.Should.MatchWildcard("Text", request).Should.MatchWildcard("DynamicData", request);
                        builder = b2.End;
                    }
                }
                else
                {
                    // Without unit variants, the whole keyword is added as Should wildcards on
                    // Text and DynamicData in the outer block.
                    builder = builder.Should.MatchWildcard("Text", request)
                    .Should.MatchWildcard("DynamicData", request);
                }
            }
            var condition = builder.End;
            if (availableFilters.IsOnlyLatest)
            {
                condition.Must.MatchStrict("LatestRevision", "1");
            }

            condition = ExcludeUnassignableLifecycleStates(condition);

            // Category and field filters are applied only to component searches; model sources
            // skip them entirely.
            if (!(Source is IServerModelsSearchSource))
            {
                if (availableFilters.Categories != null)
                {
                    // Categories flagged IsSearchIgnoring are left out, and if all are left out no
                    // category condition is added. When Uncategorized is selected, a ComponentType
                    // exclusion is used instead and the other selected categories are ignored.
                    if (!availableFilters.Categories.Any(cat => cat == CategoryValue.Uncategorized))
                    {
                        condition = CreateFilterCondition(condition, "ComponentType", availableFilters.Categories.Where(c => !c.IsSearchIgnoring).Select(c => (string)c.Id));
                    }
                    else
                    {
                        condition = condition.MustNot.MatchWildcard("ComponentType", "?"); 
                    }
                }
                if (availableFilters.FieldFilters != null)
                {
                    foreach (var filter in availableFilters.FieldFilters)
                    {
                        if (filter.IsRange)
                        {
                            condition = CreateFilterCondition(condition, filter.Id, filter.Min, filter.Max);
                        }
                        else
                        {
                            // Values that are not ParameterFilterValue are dropped. Null values
                            // add no condition, and values left empty after OfType leave the
                            // builder unchanged.
                            var stringFilters = filter.Values == null ? null : filter.Values.OfType<ParameterFilterValue>();
                            condition = stringFilters == null ? condition : CreateFilterCondition(condition, filter.Id, stringFilters);
                        }
                    }
                }
            }
            return condition.Done(processor);
        }

        /// <summary>
        /// Reads lifecycle states from the component service every time a query is built, and
        /// excludes each state that is not applicable by its lowercase GUID. With none, the
        /// condition is returned unchanged.
        /// </summary>
        private IRootConditionBuilder ExcludeUnassignableLifecycleStates(IRootConditionBuilder condition)
        {
            var unassignableStatesGuids = ServerRelatedDetails.ComponentService.GetLifecycleStates(VaultClient)
                .Where(state => !state.IsApplicable)
                .Select(state => state.GUID.ToUpperInvariant())
                .ToList();

            if (unassignableStatesGuids.Count == 0)
            {
                return condition;
            }

            foreach (var guid in unassignableStatesGuids)
            {
                condition = condition.MustNot.MatchStrict("LifeCycleStateGUID", guid.ToLowerInvariant());
            }

            return condition;
        }

        /// <summary>
        /// Matches only the revision's full id, Prefix plus the GUID, with no content type,
        /// lifecycle or filter conditions.
        /// </summary>
        private TQuery Convert(IRuleProcessor<TQuery> processor, string revisionGuid) => new SearchConditionBuilder()
            .Must.MatchStrict("Id", Prefix + revisionGuid)
            .Done(processor);

        /// <summary>
        /// The id prefix is always "r_". The content type comes from the model kind for model
        /// sources and is "Component" for all others, including a null source.
        /// </summary>
        private void InitializeRequestParameters(IServerSearchSource source)
        {
            Prefix = "r_";
            if (source is IServerModelsSearchSource modelSource)
            {
                ContentType = ModelKindHelpers.GetSearchIndexContentType(modelSource.Kind);
                return;
            }
            ContentType = "Component";
        }

        /// <summary>
        /// Walks up the folder tree one level per round. It loads the current folders through the
        /// memory cache, then continues with their distinct non-empty parent GUIDs until none are
        /// left. For example, leaf folders A and B under P, where P has no parent, take two rounds.
        /// </summary>
        protected void DoCachingFolders(VaultClient vaultClient, List<string> folderGuids)
        {
            if (folderGuids == null || !folderGuids.Any())
            {
                return;
            }

            var options = new VaultRequestOptions(VaultRequestOption.WithPurposes,
                VaultRequestOption.WithReferencedFromPhysicalFolders);
            while (folderGuids.Any())
            {
                folderGuids = vaultClient.ExecuteWithMemCache<VaultFolder>(folderGuids.Select(m => (object)m).ToList(),
                    obj => ((VaultFolder)obj).GUID,
                    (client, guids) => client.GetFolders(guids.Select(m => (string)m).GenerateSqlInClause("GUID"), options).ToList()
                        ).Select(m => m.ParentFolderGUID).Where(m => !string.IsNullOrEmpty(m)).Distinct().ToList();
            }
        }

        /// <summary>
        /// One cached load of the item revision links whose parent revision GUID is in the list.
        /// The returned links are discarded here, and null or empty input returns at once.
        /// </summary>
        protected void DoCachingLinks(VaultClient vaultClient, List<string> revisionGuids)
        {
            if (revisionGuids == null || !revisionGuids.Any())
            {
                return;
            }

            vaultClient.ExecuteWithMemCache<VaultItemRevisionLink>(
                revisionGuids.Select(m => (object)m).ToList(),
                obj => ((VaultItemRevisionLink)obj).GUID,
                (client, guids) =>
                    client.GetItemRevisionLinks(guids.Select(m => (string)m).GenerateSqlInClause("PARENTITEMREVISIONGUID"), null).ToList()
                    );
        }

        /// <summary>
        /// Model sources get a model item info carrying the source's kind; all other sources get a
        /// component info built from the same arguments.
        /// </summary>
        protected IComponentInfo CreateComponentInfo(string revisionGuid, string revisionHrid, string itemGuid, string name,
            string category, string lifecycleStateGuid, IEnumerable<ComponentParameter> parameters)
        {
            return Source is IServerModelsSearchSource modelSource
                ? (IComponentInfo)new ServerModelItemInfo(ServerRelatedDetails, VaultClient, ProjectsClient, revisionGuid, revisionHrid, itemGuid, name, category, lifecycleStateGuid, parameters, modelSource.Kind)
                : new ServerComponentInfo(ServerRelatedDetails, VaultClient, ProjectsClient, revisionGuid, revisionHrid, itemGuid, name, category, lifecycleStateGuid, parameters);
        }
    }
}
