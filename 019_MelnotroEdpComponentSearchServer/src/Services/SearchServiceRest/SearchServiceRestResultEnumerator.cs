/*
 * Runs component searches against a vault search service and turns the responses into pages of
 * component info and filter facets. The base class drives paging and calls CreateRequest,
 * SendRequest, CachingFolders and Convert. This class builds the request info from the current
 * query, offset and page size, sends the document search, and wraps the documents with a deferred
 * facet loader. The facet request is a second server call. It waits for the document search to
 * finish and runs only when the loader's Value is first read. Documents are flattened into named
 * parameters, and typed fields lend their units to the matching plain parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Melnotro.Common.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.DtoWrappers;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.Search.Definition;
using Melnotro.Sdk.DxpAppServer.Contracts.Search.Definition.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;
using Melnotro.Sdk.DxpAppServer.Search;
using SearchRequest = Melnotro.Edp.ComponentSearch.Interfaces.Dto.SearchRequest;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.SearchServiceRest
{
    internal class SearchServiceRestResultEnumerator : AbstractServerSearchResultEnumerator<DtoSearchConditionBooleanQuery, SearchServiceRestRequestResult, SearchServiceRestRequestInfo, DtoFacet>
    {
        /// <summary>
        /// Field names are compared case-insensitively, so "apptype" is skipped as well.
        /// </summary>
        private static readonly HashSet<string> ExcludedFieldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "AppType", "Language" };

        /// <summary>
        /// A shared loader whose factory yields a null task. ConvertFacetsAsync treats that null
        /// task as "no facets" and returns null.
        /// </summary>
        private static readonly AsyncLazy<FacetsAndTotal> EmptyFacetsLoader = new AsyncLazy<FacetsAndTotal>(() => null);

        private static readonly DtoScoredDocument[] EmptyDocumentsSet = new DtoScoredDocument[0];

        /// <summary>
        /// Used for ordinary searches. The availableFilters argument is set when ApplyFilters
        /// creates a refined copy.
        /// </summary>
        public SearchServiceRestResultEnumerator(IRuleProcessor<DtoSearchConditionBooleanQuery> queryProcessor, IServerSearchSource source, ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient, ProjectsClient projectsClient, SearchRequest request, FiltersToApply? availableFilters = null)
            : base(queryProcessor, source, serverRelatedDetails, vaultClient, projectsClient, request, availableFilters)
        {
        }

        /// <summary>
        /// Used for revision searches. It passes no filters.
        /// </summary>
        public SearchServiceRestResultEnumerator(IRuleProcessor<DtoSearchConditionBooleanQuery> queryProcessor, IServerSearchSource source, ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient, ProjectsClient projectsClient, RevisionSearchRequest request)
            : base(queryProcessor, source, serverRelatedDetails, vaultClient, projectsClient, request)
        {
        }

        /// <summary>
        /// When facets are not wanted, it returns the shared empty loader. Otherwise nothing is
        /// sent until the loader's Value is first read.
        /// </summary>
        private static AsyncLazy<FacetsAndTotal> GetFacetsLoader(Task mainSearchTask, bool includeFacets, SearchRequestAfsEx searchRequest, List<string> categories, ComponentSearchVaultClient server, CancellationToken cancellation, List<FilterGroup> toApply)
        {
            if (!includeFacets)
            {
                return EmptyFacetsLoader;
            }

            return new AsyncLazy<FacetsAndTotal>(() => LoadFacetedCountersAsync(mainSearchTask, searchRequest, categories, server, cancellation, toApply));
        }

        private static async Task<FacetsAndTotal> LoadFacetedCountersAsync(Task mainSearchTask, SearchRequestAfsEx searchRequest, List<string> categories, ComponentSearchVaultClient server, CancellationToken cancellation, List<FilterGroup> toApply)
        {
            // Waiting here keeps the facet call from running alongside the document search. If the
            // main search failed or was cancelled, awaiting it rethrows, and no facet call is
            // made.
            await mainSearchTask.ConfigureAwait(false);

            // Start and Limit of 0 ask for no documents, only facets and the total. Condition and
            // IgnoreCategoriesProcessing are carried over so the counts match the main search.
            var request = new SearchRequestAfsEx
            {
                Condition = searchRequest.Condition,
                Start = 0,
                Limit = 0,
                ReturnFields = new string[0],
                IncludeFacets = true,
                UseOnlyBestFacets = true,
                SortFields = new DtoSortSearchField[0],
                IgnoreCategoriesProcessing = searchRequest.IgnoreCategoriesProcessing
            };

            var response = await server.SearchAsync(request, categories, cancellation, toApply).ConfigureAwait(false);

            // The total comes from this facet response, so it is available even when the document
            // search was skipped.
            return new FacetsAndTotal(response.FacetedCounters, response.Total);
        }

        /// <summary>
        /// This is an iterator, so documents are converted only as the caller enumerates them. A
        /// null array yields nothing.
        /// </summary>
        private IEnumerable<IComponentInfo> Convert(DtoScoredDocument[] result)
        {
            if (result == null)
            {
                yield break;
            }

            foreach (var document in result)
            {
                var dynamicParametersDictionary = new Dictionary<string, string>();

                List<ComponentParameter> convetedParams = new List<ComponentParameter>();
                var itemGuid = string.Empty;
                var itemRevisionId = string.Empty;
                var hrid = string.Empty;
                var comment = string.Empty;
                var componentType = string.Empty;
                var lifeCycleState = string.Empty;

                // Each field goes through these steps: it is decoded, checked for a typed, text or
                // dynamic prefix, then routed to an identity variable or added as a parameter.
                foreach (DtoDocumentField field in ((DtoDocument)document).Fields)
                {
                    if (ExcludedFieldNames.Contains(field.Name))
                    {
                        continue;
                    }

                    var dname = ParameterUtils.DecodeVaultParamName(field.Name);
                    string tPid;
                    string unitTypeId;
                    if (VaultTypedParameterFieldHelper.IsTyped(dname, out tPid, out unitTypeId))
                    {
                        // Typed fields are not added as parameters. They are remembered by decoded
                        // id so that the unit can be attached later to the plain parameter with
                        // that name. Two typed fields with the same id make Add throw.
                        dynamicParametersDictionary.Add(tPid, field.Name);
                        continue;
                    }

                    if (VaultTypedParameterFieldHelper.IsText(dname, out tPid))
                    {
                        dname = tPid;
                        unitTypeId = "4884412E-AAD1-4E69-922A-23C1C75250B1";
                    }

                    if (VaultTypedParameterFieldHelper.IsDynamic(dname, out tPid))
                    {
                        dname = tPid;
                    }

                    var fieldvalue = field.Value;

                    // The value of every DateTime field is reformatted. The raw field.Value is
                    // still used for the identity variables below.
                    if (field.FieldType == DtoFieldType.DateTime)
                    {
                        fieldvalue = GetDateTimeParamValue(field.Value);
                    }

                    // In this switch, continue moves on to the next field without adding a
                    // parameter. Only Id, HRID and ItemGUID do this. The break cases still add the
                    // field as a parameter.
                    switch (dname)
                    {
                        case "Id":
                            // Drops the first two characters of a non-empty id: "ab123" becomes
                            // "123". A null or empty value is kept as it is.
                            itemRevisionId = field.Value?.Length > 0 ? field.Value.Substring(2) : field.Value;
                            continue;
                        case "HRID":
                            hrid = field.Value;
                            continue;
                        case "ItemGUID":
                            itemGuid = field.Value;
                            continue;
                        case "Comment":
                            comment = field.Value;
                            break;
                        case "SubmitDate":
                            fieldvalue = GetDateTimeParamValue(field.Value);
                            break;
                        case "ComponentType":
                            // The stored component type keeps its trailing backslashes, while the
                            // parameter value has them trimmed: "Parts\\" becomes "Parts".
                            componentType = field.Value;
                            fieldvalue = field.Value.TrimEnd('\\');
                            break;
                        case "Folder":
                        case "FolderFullPath":
                            fieldvalue = field.Value.TrimEnd('\\');
                            break;
                        case "LifeCycleStateGUID":
                            lifeCycleState = field.Value;
                            break;
                    }

                    convetedParams.Add(new ComponentParameter(dname, field.Name, fieldvalue));
                }

                // Second pass: each parameter whose name matches a remembered typed field is
                // replaced with a copy that carries the unit looked up from that field's type id.
                for (int i = 0; i < convetedParams.Count; i++)
                {
                    ComponentParameter param = convetedParams[i];

                    if (dynamicParametersDictionary.ContainsKey(param.Name))
                    {
                        var dfname = dynamicParametersDictionary[param.Name];
                        string unitTypeId;
                        string tPid;
                        VaultTypedParameterFieldHelper.IsTyped(ParameterUtils.DecodeVaultParamName(dfname), out tPid, out unitTypeId);
                        var unit = UnitsHelper.GetUnitByParameterTypeId(unitTypeId);

                        var newParam = new ComponentParameter(param.Name, dfname, param.Value, unit);
                        convetedParams[i] = newParam;
                    }
                }

                yield return CreateComponentInfo(itemRevisionId, hrid, itemGuid, comment, componentType, lifeCycleState, convetedParams);
            }
        }

        protected override string GetName(DtoFacet field)
        {
            return field.FacetName;
        }

        protected override IEnumerable<ParameterValue> GetValues(DtoFacet field)
        {
            // Each facet counter becomes a value paired with its document count.
            return field.Counters.Select(m => new ParameterValue(m.Value, m.Count));
        }

        /// <summary>
        /// Reports whether the facet can be filtered by range, and passes on the bounds the server
        /// gave.
        /// </summary>
        protected override bool GetSupportRange(DtoFacet field, out string minValue, out string maxValue)
        {
            minValue = field.MinValue;
            maxValue = field.MaxValue;
            return field.SupportRange;
        }

        protected override void CachingFolders(SearchServiceRestRequestResult searchResult)
        {
            // Gathers the distinct values of fields whose names start with "FolderGUID" across all
            // documents on the page. If Documents is null, the list passed on is null.
            var folderIds = searchResult.Documents?
                .SelectMany(m => ((DtoDocument)m).Fields)
                .Where(m => m.Name.StartsWith("FolderGUID"))
                .Select(m => m.Value)
                .Distinct()
                .ToList();

            DoCachingFolders(VaultClient, folderIds);
        }

        protected override SearchResultPage Convert(SearchServiceRestRequestResult serviceRequestResult)
        {
            // Conversion is deferred. The iterator runs only when the page's items are enumerated.
            var result = Convert(serviceRequestResult.Documents);

            // Facets stay lazy here too. Reading this loader triggers the facet loader held in the
            // result.
            var filterFieldsLoader = new AsyncLazy<SearchSourceFilters?>(() => ConvertFacetsAsync(serviceRequestResult.Facets));

            return new SearchResultPage(result, filterFieldsLoader, Request);
        }

        protected override SearchServiceRestRequestInfo CreateRequest()
        {
            // Facets are requested only for the first page (Offset 0), and only if the caller
            // asked for filters.
            var requestFacets = Request.IncludeFiltersInResult && Offset == 0;

            var sortSettings = Request.SortDescriptions.Select(m =>
            {
                var sortFieldName = m.ParamName;

                // A null IsSortedAscending counts as descending.
                var sortType = m.IsSortedAscending == true ? DtoSortOrder.ASC : DtoSortOrder.DESC;
                return new DtoSortSearchField(sortFieldName, sortType);
            }).ToArray();

            // If there are no sort descriptions, the request info falls back to sorting by score,
            // descending.
            return new SearchServiceRestRequestInfo((ComponentSearchVaultClient)VaultClient, Query, requestFacets, Offset, PageSize, sortSettings, Request.IgnoreCategoriesProcessing);
        }

        protected override SearchServiceRestRequestResult SendRequest(SearchServiceRestRequestInfo request, CancellationToken cancellationToken)
        {
            // If we need only facets - no reason to search documents.
            // If their cound is 0 as well - there's no reason to do any other call to the server.
            if (!request.IncludeFacets && request.PageSize == 0)
            {
                return new SearchServiceRestRequestResult(0, EmptyDocumentsSet, EmptyFacetsLoader);
            }

            // Facets are never requested with the documents. They come from the separate deferred
            // call built by GetFacetsLoader.
            var searchRequest = new SearchRequestAfsEx
            {
                Condition = request.Query,
                Start = request.Offset,
                IncludeFacets = false,
                Limit = request.PageSize,
                SortFields = ParseSortDescriptions(Request.SortDescriptions, true).ToArray(),
                IgnoreCategoriesProcessing = request.IgnoreCategoriesProcessing
            };

            // Both lists stay null when the request has no categories or field filters.
            List<string> categories = Request.Filters.Categories?.Select(m => (string)m.Id).ToList();
            List<FilterGroup> toApply = Request.Filters.FieldFilters?.ToList();

            if (request.PageSize > 0)
            {
                // The facet loader is chained to this task, so a facet call can start only after
                // the document search completes.
                var mainSearchTask = request.Server.SearchAsync(searchRequest, categories, cancellationToken, toApply);
                var filterFieldsTask = GetFacetsLoader(mainSearchTask, request.IncludeFacets, searchRequest, categories, request.Server, cancellationToken, toApply);

                // Blocks until the document search finishes. A failure surfaces here wrapped in an
                // AggregateException.
                var documentsResponse = mainSearchTask.Result;

                return new SearchServiceRestRequestResult(documentsResponse.Total, documentsResponse.Documents, filterFieldsTask);
            }
            else
            {
                // With a page size of 0, an already completed task lets the facet call go ahead
                // without a document search. The reported total is 0 here, and the real total
                // arrives with the facets.
                var filterFieldsTask = GetFacetsLoader(Task.FromResult(false), request.IncludeFacets, searchRequest, categories, request.Server, cancellationToken, toApply);
                return new SearchServiceRestRequestResult(0, EmptyDocumentsSet, filterFieldsTask);
            }
        }

        protected override ISearchResultEnumerator ApplyFilters(FiltersToApply availableFilters)
        {
            // Returns a new enumerator for the same request with the chosen filters, leaving this
            // one unchanged.
            return new SearchServiceRestResultEnumerator(QueryProcessor, Source, ServerRelatedDetails, VaultClient, ProjectsClient, Request, availableFilters);
        }

        private async Task<SearchSourceFilters?> ConvertFacetsAsync(Lazy<Task<FacetsAndTotal>> filterFieldsTask)
        {
            // Reading Value starts the facet call the first time. Later reads reuse the same task.
            var task = filterFieldsTask.Value;
            if (task == null)
            {
                return null;
            }

            var filterFields = await task.ConfigureAwait(false);
            // Converted by the base class, using the total from the facet response.
            return Convert(filterFields.Facets, filterFields.TotalCount);
        }

        /// <summary>
        /// Treats a numeric value as an OLE Automation date. For example, 1.5 becomes "31.12.1899
        /// 12:00:00". A value that does not parse is returned unchanged.
        /// </summary>
        private string GetDateTimeParamValue(string fieldValue)
        {
            double date;
            if (Utils.Utils.TryParseDouble(fieldValue, out date))
            {
                return DateTime.FromOADate(date).ToString("dd.MM.yyyy HH:mm:ss");
            }

            return fieldValue;
        }
    }
}
