/*
 * Runs component searches against the vault service and turns the raw results into search result
 * pages. CreateRequest builds ALU_RawSearchParams from the compiled query, paging and sort order.
 * SendRequest calls ALU_RawSearchVault synchronously, re-sorts the items locally and starts folder
 * caching in the background. Convert validates the result and maps its items and filters to
 * component infos and filter values, and ApplyFilters starts a new enumerator for the same request
 * with filters applied. VaultServiceRequestResult and VaultServiceRequestInfo wrap the raw result
 * with its counts, and the client with its parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.SearchSources;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.ProjectService.Entities;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.LocalSearch;
using Melnotro.Sdk.DxpAppServer.Search;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services.VaultService
{
	internal class ValultServiceResultEnumerator : AbstractServerSearchResultEnumerator<ALU_SearchCondition, VaultServiceRequestResult, VaultServiceRequestInfo, ALU_SearchFilterField>
    {
        public ValultServiceResultEnumerator(IRuleProcessor<ALU_SearchCondition> queryProcessor, IServerSearchSource source, ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient, ProjectsClient projectsClient, SearchRequest request, FiltersToApply? availableFilters = null)
            : base(queryProcessor, source, serverRelatedDetails, vaultClient,projectsClient, request, availableFilters)
        {
        }

        public ValultServiceResultEnumerator(IRuleProcessor<ALU_SearchCondition> queryProcessor, IServerSearchSource source, ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient,ProjectsClient projectsClient, RevisionSearchRequest request)
            : base(queryProcessor, source, serverRelatedDetails, vaultClient,projectsClient,request)
        {
        }

        /// <summary>
        /// A result with no SearchItems list counts as a failed request and raises
        /// FailedVaultRequest; an empty list passes.
        /// </summary>
        private void ValidateResult(ALU_RawSearchResult result)
        {
            if (result.SearchItems != null)
            {
                return;
            }
            throw new FailedVaultRequest(result);
        }

        protected override string GetName(ALU_SearchFilterField field)
        {
            return field.Name;
        }

        protected override IEnumerable<ParameterValue> GetValues(ALU_SearchFilterField field)
        {
            return field.Values.Select(v => new ParameterValue(v));
        }

        protected override bool GetSupportRange(ALU_SearchFilterField field, out string minValue, out string maxValue)
        {
            // Range not suported by vault service
            minValue = null;
            maxValue = null;
            return false;
        }

        /// <summary>
        /// Validation runs first, so a result with null SearchItems throws here before any cast;
        /// ApplyLocalSort lets such results through unchanged.
        /// </summary>
        protected override SearchResultPage Convert(VaultServiceRequestResult result)
        {
            ValidateResult(result.Result);

            var items = Convert(result.Result.SearchItems.Select(m => (ALU_SearchItem)m).ToArray());
            var filters = Convert(result.Result.Filters);

            return new SearchResultPage(items, Request, filters);
        }

        protected override VaultServiceRequestInfo CreateRequest()
        {
            var sortSettings = ParseSortDescriptions(Request.SortDescriptions, true);
            // Filters are requested only for the first page (Offset 0) and only if the request
            // asks for them, so later pages carry none.
            var searchRequest = new ALU_RawSearchParams()
            {
                SearchOrder = GetSearchOrder(sortSettings),
                Condition = Query,
                PageSize = PageSize,
                Offset = Offset,
                IncludeFilters = Offset == 0 && Request.IncludeFiltersInResult
            };

            return new VaultServiceRequestInfo(VaultClient, searchRequest);
        }

        private String GetSearchOrder(List<Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request.DtoSortSearchField> sortSettings)
        {
            // With no sort settings the order falls back to score descending. Otherwise each field
            // becomes one Name=Order line: a field Name with the default order and a field Date
            // with any other order give Name=Asc and Date=Desc on separate lines.
            if ((sortSettings == null) || !sortSettings.Any())
            {
                return "<score>=Desc";
            }
            return String.Join(Environment.NewLine, sortSettings.Select(m => m.Name + "=" + ToSortOrderName(m.Order)));
        }

        protected override VaultServiceRequestResult SendRequest(VaultServiceRequestInfo request, CancellationToken cancellationToken)
        {
            // The vault call itself is synchronous and does not take the cancellation token.
            var result = request.Server.ALU_RawSearchVault(request.Parameters);
            ApplyLocalSort(result);

            var requestResult = new VaultServiceRequestResult(result);

#pragma warning disable 4014
            // Folder caching is started without waiting for it, so the page is returned before
            // caching finishes; the token only stops the task if it is cancelled before the task
            // starts.
            Task.Factory.StartNew(() => CachingFolders(requestResult), cancellationToken).ConfigureAwait(false);
#pragma warning restore 4014

            return requestResult;
        }

        private void ApplyLocalSort(ALU_RawSearchResult rawSearchResult)
        {
            // Null or empty item lists are left as they are; a null list is rejected later by
            // ValidateResult.
            if (rawSearchResult.SearchItems == null || !rawSearchResult.SearchItems.Any())
            {
                return;
            }

            // Items are re-sorted with the same parsed sort descriptions used to build the
            // request, and the list is replaced rather than sorted in place.
            var sortDescriptions = ParseSortDescriptions(Request.SortDescriptions, true);
            var manager = new LocalSortManager();

            var sortedList = new _ALU_SearchItemList();
            sortedList.AddRange(manager.Sort(rawSearchResult.SearchItems, sortDescriptions));

            rawSearchResult.SearchItems = sortedList;
        }

        protected override void CachingFolders(VaultServiceRequestResult searchResult)
        {
            // Takes the segment after the first = from each parameter string starting with
            // FolderGUID, across all items, without duplicates; FolderGUID=abc on two items yields
            // one entry abc. When SearchItems is null the list is null too.
            var guids = searchResult.Result.SearchItems?.SelectMany(m => m.Parameters).Where(m => !String.IsNullOrEmpty(m) && m.StartsWith("FolderGUID")).Select(m => m.Split('=')[1]).Distinct().ToList();
            DoCachingFolders(VaultClient, guids);
        }

        /// <summary>
        /// An iterator, so nothing is converted until the caller enumerates; a null array yields no
        /// items.
        /// </summary>
        private IEnumerable<IComponentInfo> Convert(ALU_SearchItem[] result)
        {
            if (result == null)
            {
                yield break;
            }
            foreach (var item in result)
            {
                var props = new List<ComponentParameter>();

                var itemGuid = string.Empty;

                // The item's GUID and HRID are defaults that matching typed parameters below
                // overwrite.
                var id = item.GUID;
                string hrid = item.HRID;
                var comment = string.Empty;
                string componentType = string.Empty;
                string lifeCycleStateGuid = string.Empty;

                foreach (ALU_TypedParameter param in item.TypedParameters)
                {
                    string paramName = param.ParamName;
                    string paramValue = param.ParamValue;

                    switch (paramName)
                    {
                        case "Id":
                            // Drops the first two characters, so ab123 becomes 123; null or empty
                            // values are kept as they are.
                            id = paramValue?.Length > 0 ? paramValue.Substring(2) : paramValue;
                            break;
                        case "HRID":
                            hrid = paramValue;
                            break;
                        case "ItemGUID":
                            itemGuid = paramValue;
                            break;
                        case "Comment":
                            comment = paramValue;
                            break;
                        case "ComponentType":
                            // componentType keeps the untrimmed value, while the stored parameter
                            // gets the trimmed one.
                            componentType = paramValue;
                            // trimming in case there is a backslash appended at the end of the Path
                            paramValue = param.ParamValue.TrimEnd('\\');
                            break;
                        case "Folder":
                        case "FolderFullPath":
                            // trimming in case there is a backslash appended at the end of the Path
                            paramValue = param.ParamValue.TrimEnd('\\');
                            break;
                        case "LifeCycleStateGUID":
                            lifeCycleStateGuid = paramValue;
                            break;
                    }

                    // Every typed parameter is kept, including those picked out above, with its
                    // name encoded together with its type.
                    props.Add(new ComponentParameter(paramName, ParameterUtils.EncodeVaultParamName(paramName, param.ParamType), paramValue));
                }

                yield return CreateComponentInfo(id, hrid, itemGuid, comment, componentType, lifeCycleStateGuid, props);
            }
        }

        protected override ISearchResultEnumerator ApplyFilters(FiltersToApply availableFilters)
        {
            // Builds a fresh enumerator over the same request, processor and clients, differing
            // only in the filters.
            return new ValultServiceResultEnumerator(this.QueryProcessor, this.Source, this.ServerRelatedDetails, VaultClient, ProjectsClient, this.Request,
                availableFilters);
        }

        internal static string ToSortOrderName(DtoSortOrder sortOrder)
        {
            // Only the default DtoSortOrder value maps to Asc; every other value maps to Desc.
            if (sortOrder != default(DtoSortOrder))
            {
                return "Desc";
            }
            return "Asc";
        }
    }

    internal class VaultServiceRequestResult : IRequestResult
    {
        public VaultServiceRequestResult(ALU_RawSearchResult result)
        {
            Result = result;
            TotalCount = result.TotalHits;
            // Count is the number of items on this page, 0 when the list is null, while TotalCount
            // is the server's total hit count.
            Count = result.SearchItems?.Count ?? 0;
        }

        public ALU_RawSearchResult Result { get; }

        public Int32 Count { get; }
        public Int32 TotalCount { get; }
    }

    internal class VaultServiceRequestInfo
    {
        /// <summary>
        /// Pairs the client that SendRequest calls with the parameters CreateRequest built.
        /// </summary>
        public VaultServiceRequestInfo(VaultClient server, ALU_RawSearchParams parameters)
        {
            Server = server;
            Parameters = parameters;
        }

        public VaultClient Server { get; }

        public ALU_RawSearchParams Parameters { get; }
    }
}
