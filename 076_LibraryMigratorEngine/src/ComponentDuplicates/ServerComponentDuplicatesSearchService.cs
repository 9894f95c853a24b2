/*
 * Finds existing components on the server's search service that duplicate the given components,
 * matching on a chosen parameter value, on manufacturer part choices, or on both. Search turns
 * each parameter set into one request info per component and packs these into batches of about
 * 1000 query expressions. It runs the batches in parallel, each as a single blocking search
 * request. Every batch writes its matches as duplicate records into one shared concurrent bag.
 * When all batches finish, the bag is grouped into a dictionary keyed by component. The search
 * client and the content type to filter on are fixed at construction, from the server session and
 * a vault feature flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;
using Rt_EDMS;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ServerComponentDuplicatesSearchService
    {
        /// <summary>
        /// Largest number of query expressions one batched search request should carry.
        /// </summary>
        private const int RequestExpressionMaxCount = 1000;

        private const string SearchServiceKind = "SEARCHBASE";

        private const string FieldNameId = "IdC623975962814A5FAAD7FA1CD85DA0DB";

        private const string FieldNameHRID = "HRIDC623975962814A5FAAD7FA1CD85DA0DB";

        private const string FieldNameComment = "CommentC623975962814A5FAAD7FA1CD85DA0DB";

        private const string FieldNameDescription = "DescriptionC623975962814A5FAAD7FA1CD85DA0DB";

        private const string FieldNameDynamicData = "DynamicDataC623975962814A5FAAD7FA1CD85DA0DB";

        private const string FieldNameContentType = "ContentTypeDD420E8DDD8B445E911A0601BB2B6D53";

        private const string FieldNameLatestRevision = "LatestRevisionDD420E8DDD8B445E911A0601BB2B6D53";

        /// <summary>
        /// Content-type values; which one the requests filter on depends on
        /// isNewComponentNameSupported.
        /// </summary>
        private const string ContentTypeComponent = "Component";

        private const string ContentTypeUnifiedComponent = "Unified Component";

        /// <summary>
        /// REST client for the search service. Its session id is set once in the constructor, and
        /// all parallel batch searches share it.
        /// </summary>
        private readonly Melnotro.Sdk.DxpAppServer.SearchRestClient searchClient;

        private IServerDataProvider serverDataProvider;

        /// <summary>
        /// Read once from the vault at construction. When true, requests filter on "Component"
        /// instead of "Unified Component".
        /// </summary>
        private bool isNewComponentNameSupported;

        /// <summary>
        /// Looks up the search service URL through the discovery service and creates a version
        /// "1.0" REST client that carries the current session id. It also caches the vault feature
        /// flag. A failure in any of these calls propagates out of construction.
        /// </summary>
        public ServerComponentDuplicatesSearchService(IServerDataProvider serverDataProvider)
        {
            IEDMS_DXPServerManager dxpServerManager = DXP.Edms.GetDxpServerManager();
            string searchServiceUrl = dxpServerManager.GetDiscoveryService().GetServiceURL("SEARCHBASE");
            Melnotro.Sdk.DxpAppServer.SearchRestClientSM searchRestClientSM = new Melnotro.Sdk.DxpAppServer.SearchRestClientSM(searchServiceUrl, "1.0");
            searchRestClientSM.SessionId = dxpServerManager.GetSessionID();
            this.searchClient = searchRestClientSM;
            this.serverDataProvider = serverDataProvider;
            isNewComponentNameSupported = serverDataProvider.Vault.IsFeatureSupported("NewComponentName");
        }

        /// <summary>
        /// Returns true and fills duplicateInfoList with one entry per component that has at least
        /// one duplicate; components with none get no key. Any exception, including a search
        /// response that reports failure, makes it return false with errorMessage prefixed by
        /// "Search server components error: ".
        /// </summary>
        public bool Search(List<ComponentDuplicateSearchParams> searchParamsList, out Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>> duplicateInfoList, out string errorMessage)
        {
            duplicateInfoList = new Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>>();
            errorMessage = string.Empty;

            try
            {
                // Shared sink handed to every batch through ServerSearchInfo. It is a concurrent
                // bag because the parallel batches add to it at the same time.
                ConcurrentBag<ComponentDuplicateInfoBase> result = new ConcurrentBag<ComponentDuplicateInfoBase>();
                // Batches run concurrently, and each blocks on its own search call. An exception
                // in any batch surfaces here and ends in the catch below.
                Parallel.ForEach(CreateSearchInfoList(searchParamsList, result), delegate (ServerSearchInfo i)
                {
                    ExecuteSearch(i);
                });
                // Grouping by component merges results from different batches, and from both
                // parameter and part-choice matches, into one list per component.
                IEnumerable<IGrouping<ServerComponent, ComponentDuplicateInfoBase>> groups = from i in result
                                                                                             group i by i.Component;
                foreach (IGrouping<ServerComponent, ComponentDuplicateInfoBase> group in groups)
                {
                    duplicateInfoList.Add(group.Key, group.ToList());
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = "Search server components error: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Packs request infos in order until adding the next one would push the expression total
        /// past 1000; the current batch is then closed. Example: a batch at 998 and a request worth
        /// 5 give 1003, which is over 1000, so the 998 batch is emitted and the 5 starts a new one.
        /// Requests worth 0 are skipped. Batches never mix parameter sets, and all of them share
        /// duplicateInfoList.
        /// </summary>
        private List<ServerSearchInfo> CreateSearchInfoList(List<ComponentDuplicateSearchParams> searchParamsList, ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            List<ServerSearchInfo> searchInfoList = new List<ServerSearchInfo>();
            foreach (ComponentDuplicateSearchParams searchParams in searchParamsList)
            {
                List<ComponentRequestInfo> requestInfoList = CreateRequestInfoList(searchParams.ComponentList, searchParams.IsUseParameter, searchParams.IsUsePartChoices, searchParams.ParameterName);
                // Number of index fields each parameter value is queried in: 0 when parameters are
                // off, 1 for Name or Description, and 2 for any other parameter (plain and typed
                // field).
                int parameterFieldCount = (searchParams.IsUseParameter ? GetParameterFieldNames(searchParams.ParameterName).Length : 0);
                List<ComponentRequestInfo> batchRequestInfoList = new List<ComponentRequestInfo>();
                int batchExpressionCount = 0;
                for (int k = 0; k < requestInfoList.Count; k++)
                {
                    ComponentRequestInfo requestInfo = requestInfoList[k];
                    int requestInfoExpressionCount = GetRequestInfoExpressionCount(searchParams, parameterFieldCount, requestInfo);
                    if (requestInfoExpressionCount > 0)
                    {
                        // The Any() check keeps an empty batch from being emitted. A request worth
                        // more than 1000 that meets an empty batch is still taken whole into its
                        // own batch.
                        if (batchExpressionCount + requestInfoExpressionCount > 1000 && batchRequestInfoList.Any())
                        {
                            ServerSearchInfo searchInfo = new ServerSearchInfo(searchParams.IsUseParameter, searchParams.ParameterName, searchParams.IsUsePartChoices, batchRequestInfoList, duplicateInfoList);
                            searchInfoList.Add(searchInfo);
                            batchRequestInfoList = new List<ComponentRequestInfo>();
                            batchExpressionCount = 0;
                        }
                        batchRequestInfoList.Add(requestInfo);
                        batchExpressionCount += requestInfoExpressionCount;
                    }
                    // Flushes the final partial batch at the last index, even when the last
                    // request itself was skipped for having no expressions. An empty request list
                    // yields no batch.
                    if (k == requestInfoList.Count - 1 && batchRequestInfoList.Any())
                    {
                        ServerSearchInfo lastSearchInfo = new ServerSearchInfo(searchParams.IsUseParameter, searchParams.ParameterName, searchParams.IsUsePartChoices, batchRequestInfoList, duplicateInfoList);
                        searchInfoList.Add(lastSearchInfo);
                    }
                }
            }
            return searchInfoList;
        }

        /// <summary>
        /// Turns one batch into a single search. Parameter values are deduplicated, so the request
        /// may hold fewer expressions than the batch estimate. Part choices are listed with all
        /// primaries first, then all aliases. Results are mapped back to the batch's components
        /// only when at least one usable document came back.
        /// </summary>
        private void ExecuteSearch(ServerSearchInfo searchInfo)
        {
            List<string> parameterValueList = null;
            if (searchInfo.IsUseParameter)
            {
                // Empty values are dropped and duplicates collapsed, because one clause per
                // distinct value and field covers every component that shares that value.
                parameterValueList = searchInfo.RequestInfoList.Select((ComponentRequestInfo i) => i.ParameterValue).Where((string i) => !string.IsNullOrEmpty(i)).Distinct()
                    .ToList();
            }
            // Stays null when part choices are off; Execute uses the null check to decide whether
            // to read part-choice data from the response.
            List<PartChoiceSourceInfo> partChoiceInfoList = null;
            if (searchInfo.IsUsePartChoices)
            {
                partChoiceInfoList = searchInfo.RequestInfoList.SelectMany((ComponentRequestInfo i) => from j in i.PartChoiceRequestInfoList
                    select j.PartChoiceInfo).ToList();
                partChoiceInfoList.AddRange(from j in searchInfo.RequestInfoList.SelectMany((ComponentRequestInfo i) => i.PartChoiceRequestInfoList)
                    from k in j.AliasPartChoiceInfoList
                    select k);
            }
            List<ResponseItemInfo> responseData = Execute(searchInfo.ParameterName, parameterValueList, partChoiceInfoList);
            if (responseData.Any())
            {
                FillDuplicateComponentInfoList(searchInfo.RequestInfoList, responseData, searchInfo.DuplicateInfoList);
            }
        }

        /// <summary>
        /// Builds the index field name for a custom parameter by appending the fixed suffix and
        /// passing the result through ToHexEncodedSpecialChars.
        /// </summary>
        private string GetParameterFieldName(string parameterName)
        {
            string item = "DD420E8DDD8B445E911A0601BB2B6D53";
            return (parameterName + item).ToHexEncodedSpecialChars();
        }

        /// <summary>
        /// Same as GetParameterFieldName, but with the "_T@x^" marker between the name and the
        /// suffix. This gives the second field a custom parameter is searched in.
        /// </summary>
        private string GetTypedParameterFieldName(string parameterName)
        {
            string item = "DD420E8DDD8B445E911A0601BB2B6D53";
            return (parameterName + "_T@x^" + item).ToHexEncodedSpecialChars();
        }

        /// <summary>
        /// Maps a parameter name to the index fields that hold its value: none for null or empty,
        /// the comment field for Name, the description field for Description, and otherwise the
        /// plain and typed custom fields in that order. The order matters when reading responses,
        /// where the first non-empty field wins.
        /// </summary>
        private string[] GetParameterFieldNames(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                return new string[0];
            }
            if (Utils.IsSameText(parameterName, "Name"))
            {
                return new string[1] { "CommentC623975962814A5FAAD7FA1CD85DA0DB" };
            }
            if (Utils.IsSameText(parameterName, "Description"))
            {
                return new string[1] { "DescriptionC623975962814A5FAAD7FA1CD85DA0DB" };
            }
            return new string[2]
            {
                GetParameterFieldName(parameterName),
                GetTypedParameterFieldName(parameterName)
            };
        }

        /// <summary>
        /// Creates at most one request info per component. With parameters on, it is created only
        /// when the value is non-empty; Name and Description come from the component's own
        /// properties, and any other name comes from the VisibleValue of the first matching
        /// parameter. With part choices on, it also collects each manufacturer part choice that has
        /// both a name and a part number, plus one alias entry per alias name, each with the same
        /// part number.
        /// </summary>
        private List<ComponentRequestInfo> CreateRequestInfoList(List<ServerComponent> componentList, bool isUseParameter, bool isUsePartChoices, string parameterName)
        {
            List<ComponentRequestInfo> requestInfoList = new List<ComponentRequestInfo>();
            foreach (ServerComponent component in componentList)
            {
                ComponentRequestInfo componentRequestInfo = null;
                if (isUseParameter && !string.IsNullOrEmpty(parameterName))
                {
                    string parameterValue;
                    if (Utils.IsSameText(parameterName, "Name"))
                    {
                        parameterValue = component.Name;
                    }
                    else if (Utils.IsSameText(parameterName, "Description"))
                    {
                        parameterValue = component.Description;
                    }
                    else
                    {
                        parameterValue = (from i in component.Parameters
                                          where Utils.IsSameText(i.Name, parameterName)
                                          select i.VisibleValue).FirstOrDefault();
                    }
                    if (!string.IsNullOrEmpty(parameterValue))
                    {
                        componentRequestInfo = new ComponentRequestInfo(component);
                        componentRequestInfo.ParameterName = parameterName;
                        componentRequestInfo.ParameterValue = parameterValue;
                        requestInfoList.Add(componentRequestInfo);
                    }
                }
                // Part-choice entries attach to the request info created above when there is one,
                // so a component that matches on both gets a single entry carrying both.
                if (!isUsePartChoices)
                {
                    continue;
                }
                foreach (PartChoiceSourceInfo manufacturerPartChoice in component.PartChoiceLists.ManufacturerPartChoiceList)
                {
                    if (!string.IsNullOrEmpty(manufacturerPartChoice.Name) && !string.IsNullOrEmpty(manufacturerPartChoice.PartNumber))
                    {
                        // Created lazily: a component with only part choices still gets an entry,
                        // and a component that already has one from its parameter value is not
                        // added a second time.
                        if (componentRequestInfo == null)
                        {
                            componentRequestInfo = new ComponentRequestInfo(component);
                            requestInfoList.Add(componentRequestInfo);
                        }
                        PartChoiceRequestInfo partChoiceRequestInfo = new PartChoiceRequestInfo(manufacturerPartChoice);
                        foreach (string aliasName in serverDataProvider.GetManufacturerAliasNameList(manufacturerPartChoice.Name))
                        {
                            partChoiceRequestInfo.AliasPartChoiceInfoList.Add(new PartChoiceSourceInfo(aliasName, manufacturerPartChoice.PartNumber));
                        }
                        componentRequestInfo.PartChoiceRequestInfoList.Add(partChoiceRequestInfo);
                    }
                }
            }
            return requestInfoList;
        }

        /// <summary>
        /// Estimates how many Should clauses a request adds: parameterFieldCount when it has a
        /// value, plus one per part choice and one per alias. Example: two fields and one part
        /// choice with two aliases give 2 + 1 + 2 = 5.
        /// </summary>
        private int GetRequestInfoExpressionCount(ComponentDuplicateSearchParams searchParams, int parameterFieldCount, ComponentRequestInfo requestInfo)
        {
            int num = 0;
            if (searchParams.IsUseParameter && !string.IsNullOrEmpty(requestInfo.ParameterValue))
            {
                num += parameterFieldCount;
            }
            if (searchParams.IsUsePartChoices && requestInfo.PartChoiceRequestInfoList.Any())
            {
                requestInfo.PartChoiceRequestInfoList.ForEach(delegate (PartChoiceRequestInfo i)
                {
                    num += 1 + i.AliasPartChoiceInfoList.Count;
                });
            }
            return num;
        }

        /// <summary>
        /// Joins name and part number with one space; for example, "M1" and "PN-10" give "M1
        /// PN-10". The same id is used both to build the query and to match the response data.
        /// </summary>
        private string GetPartChoiceId(PartChoiceSourceInfo partChoice)
        {
            return partChoice.Name + " " + partChoice.PartNumber;
        }

        /// <summary>
        /// Sends the request and waits on it, so each parallel batch holds a thread for the length
        /// of the call. A response with Success false becomes an exception carrying the server's
        /// error text, which aborts the whole Search.
        /// </summary>
        private List<ResponseItemInfo> Execute(string parameterName, List<string> parameterValueList, List<PartChoiceSourceInfo> partChoiceInfoList)
        {
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages.SearchRequest request = CreateRequest(parameterName, parameterValueList, partChoiceInfoList);
            Task<Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages.SearchResponse> task = searchClient.SearchAsync(request);
            task.Wait();
            if (!task.Result.Success)
            {
                throw new Exception(task.Result.Error);
            }
            return ConvertDtoDocumentsToResponseItemInfoList(task.Result.Documents, parameterName, partChoiceInfoList != null);
        }

        /// <summary>
        /// Builds a boolean query with three Must items in this order: the content type, a wildcard
        /// on the Id field with "r_", and a nested group of Should alternatives. Start 0 with Limit
        /// int.MaxValue asks for every hit in one page. Return fields start with the HRID field,
        /// and the condition builders extend them with the fields the results are later read from.
        /// </summary>
        private Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages.SearchRequest CreateRequest(string parameterName, IEnumerable<string> parameterValueList, IEnumerable<PartChoiceSourceInfo> partChoiceInfoList)
        {
            List<string> returnFieldList = new List<string>
            {
                "HRIDC623975962814A5FAAD7FA1CD85DA0DB"
            };
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery dtoSearchConditionBooleanQuery = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery();
            dtoSearchConditionBooleanQuery.Items = new List<Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem>();
            AddContentTypeCondition(dtoSearchConditionBooleanQuery);
            AddObjectClassCondition(dtoSearchConditionBooleanQuery);
            AddFilterCondition(dtoSearchConditionBooleanQuery, parameterName, parameterValueList, partChoiceInfoList, returnFieldList);
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages.SearchRequest searchRequest = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages.SearchRequest();
            searchRequest.Start = 0;
            searchRequest.Limit = int.MaxValue;
            searchRequest.Condition = dtoSearchConditionBooleanQuery;
            searchRequest.IncludeFacets = false;
            searchRequest.IgnoreCaseFieldNames = true;
            searchRequest.ReturnFields = returnFieldList.ToArray();
            return searchRequest;
        }

        /// <summary>
        /// Exact-match filter on the content-type field, using the value chosen by the vault
        /// feature flag.
        /// </summary>
        private void AddContentTypeCondition(Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery condition)
        {
            string text = (isNewComponentNameSupported ? "Component" : "Unified Component");
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionStrictQuery dtoSearchConditionStrictQuery = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionStrictQuery("ContentTypeDD420E8DDD8B445E911A0601BB2B6D53", text);
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem dtoSearchConditionBooleanQueryItem = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem();
            dtoSearchConditionBooleanQueryItem.Item = dtoSearchConditionStrictQuery;
            dtoSearchConditionBooleanQueryItem.Occur = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums.DtoSearchConditionOccur.Must;
            condition.Items.Add(dtoSearchConditionBooleanQueryItem);
        }

        private void AddObjectClassCondition(Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery condition)
        {
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionWildcardQuery dtoSearchConditionWildcardQuery = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionWildcardQuery("IdC623975962814A5FAAD7FA1CD85DA0DB", "r_");
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem dtoSearchConditionBooleanQueryItem = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem();
            dtoSearchConditionBooleanQueryItem.Item = dtoSearchConditionWildcardQuery;
            dtoSearchConditionBooleanQueryItem.Occur = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums.DtoSearchConditionOccur.Must;
            condition.Items.Add(dtoSearchConditionBooleanQueryItem);
        }

        /// <summary>
        /// Adds one Should clause per value per field name, so three values over two fields add six
        /// clauses. Does nothing, and leaves the return fields unchanged, when the name is empty or
        /// there are no values.
        /// </summary>
        private void AddParameterNameCondition(Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery condition, string parameterName, IEnumerable<string> parameterValueList, List<string> returnFieldList)
        {
            if (string.IsNullOrEmpty(parameterName) || parameterValueList == null || !parameterValueList.Any())
            {
                return;
            }
            string[] parameterFieldNames = GetParameterFieldNames(parameterName);
            foreach (string parameterValue in parameterValueList)
            {
                foreach (string fieldName in parameterFieldNames)
                {
                    Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionStrictQuery item = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionStrictQuery(fieldName, parameterValue);
                    Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem dtoSearchConditionBooleanQueryItem = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem();
                    dtoSearchConditionBooleanQueryItem.Item = item;
                    dtoSearchConditionBooleanQueryItem.Occur = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums.DtoSearchConditionOccur.Should;
                    condition.Items.Add(dtoSearchConditionBooleanQueryItem);
                }
            }
            // The fields are requested back because ConvertDtoDocumentsToResponseItemInfoList
            // reads them to decide which component a hit duplicates.
            returnFieldList.AddRange(parameterFieldNames);
        }

        /// <summary>
        /// Adds one Should wildcard clause per part choice, primaries and aliases alike, on the
        /// dynamic-data field, with the id wrapped in double quotes. It then asks for that field
        /// back.
        /// </summary>
        private void AddPartChoiceCondition(Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery condition, IEnumerable<PartChoiceSourceInfo> partChoiceInfoList, List<string> returnFieldList)
        {
            if (partChoiceInfoList == null || !partChoiceInfoList.Any())
            {
                return;
            }
            foreach (PartChoiceSourceInfo partChoiceInfo in partChoiceInfoList)
            {
                string query = "\"" + GetPartChoiceId(partChoiceInfo) + "\"";
                Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionWildcardQuery dtoSearchConditionWildcardQuery = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionWildcardQuery("DynamicDataC623975962814A5FAAD7FA1CD85DA0DB", query);
                Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem dtoSearchConditionBooleanQueryItem = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem();
                dtoSearchConditionBooleanQueryItem.Item = dtoSearchConditionWildcardQuery;
                dtoSearchConditionBooleanQueryItem.Occur = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums.DtoSearchConditionOccur.Should;
                condition.Items.Add(dtoSearchConditionBooleanQueryItem);
            }
            returnFieldList.Add("DynamicDataC623975962814A5FAAD7FA1CD85DA0DB");
        }

        /// <summary>
        /// Wraps the parameter and part-choice alternatives in their own boolean query, which joins
        /// the outer query as a single Must item next to the content-type and Id filters. The
        /// nested query is added even when neither builder put anything in it.
        /// </summary>
        private void AddFilterCondition(Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery condition, string parameterName, IEnumerable<string> parameterValueList, IEnumerable<PartChoiceSourceInfo> partChoiceInfoList, List<string> returnFieldList)
        {
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery dtoSearchConditionBooleanQuery = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQuery();
            dtoSearchConditionBooleanQuery.Items = new List<Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem>();
            AddParameterNameCondition(dtoSearchConditionBooleanQuery, parameterName, parameterValueList, returnFieldList);
            AddPartChoiceCondition(dtoSearchConditionBooleanQuery, partChoiceInfoList, returnFieldList);
            Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem dtoSearchConditionBooleanQueryItem = new Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions.DtoSearchConditionBooleanQueryItem();
            dtoSearchConditionBooleanQueryItem.Item = dtoSearchConditionBooleanQuery;
            dtoSearchConditionBooleanQueryItem.Occur = Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums.DtoSearchConditionOccur.Must;
            condition.Items.Add(dtoSearchConditionBooleanQueryItem);
        }

        /// <summary>
        /// Keeps only documents that carry parameter data or part-choice data. A missing or empty
        /// HRID becomes "&lt;Unknown&gt;". Null documents give an empty list, which makes
        /// ExecuteSearch skip the mapping.
        /// </summary>
        private List<ResponseItemInfo> ConvertDtoDocumentsToResponseItemInfoList(Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoScoredDocument[] documents, string includedParameterName, bool isIncludePartChoiceData)
        {
            List<ResponseItemInfo> responseItemInfoList = new List<ResponseItemInfo>();
            if (documents != null)
            {
                string[] parameterFieldNames = null;
                foreach (Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoScoredDocument document in documents)
                {
                    string parameterData = string.Empty;
                    if (!string.IsNullOrEmpty(includedParameterName))
                    {
                        // Field names are resolved once per call, on the first document, because
                        // they depend only on the parameter name.
                        if (parameterFieldNames == null)
                        {
                            parameterFieldNames = GetParameterFieldNames(includedParameterName);
                        }
                        // Takes the first field with a non-empty value; for a custom parameter,
                        // the plain field is tried before the typed one.
                        foreach (string parameterFieldName in parameterFieldNames)
                        {
                            parameterData = document.Fields.FirstOrDefault((Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoDocumentField i) => Utils.IsSameText(i.Name, parameterFieldName))?.Value;
                            if (!string.IsNullOrEmpty(parameterData))
                            {
                                break;
                            }
                        }
                    }
                    string partChoiceData = string.Empty;
                    if (isIncludePartChoiceData)
                    {
                        partChoiceData = document.Fields.FirstOrDefault((Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoDocumentField i) => Utils.IsSameText(i.Name, "DynamicDataC623975962814A5FAAD7FA1CD85DA0DB"))?.Value;
                    }
                    if (!string.IsNullOrEmpty(parameterData) || !string.IsNullOrEmpty(partChoiceData))
                    {
                        Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoDocumentField dtoDocumentField = document.Fields.FirstOrDefault((Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response.DtoDocumentField i) => Utils.IsSameText(i.Name, "HRIDC623975962814A5FAAD7FA1CD85DA0DB"));
                        string hrid = (string.IsNullOrEmpty(dtoDocumentField?.Value) ? "<Unknown>" : dtoDocumentField.Value);
                        ResponseItemInfo responseItemInfo = new ResponseItemInfo(hrid, parameterData, partChoiceData);
                        responseItemInfoList.Add(responseItemInfo);
                    }
                }
            }
            return responseItemInfoList;
        }

        /// <summary>
        /// One batch response holds hits for all of the batch's components together. Each request
        /// info is therefore matched against the whole response, by parameter and by part choice
        /// independently, so a component can gain records of both kinds.
        /// </summary>
        private void FillDuplicateComponentInfoList(List<ComponentRequestInfo> requestData, List<ResponseItemInfo> responseData, ConcurrentBag<ComponentDuplicateInfoBase> result)
        {
            foreach (ComponentRequestInfo requestInfo in requestData)
            {
                if (!string.IsNullOrEmpty(requestInfo.ParameterValue))
                {
                    FillDuplicateComponentInfoListByParameter(requestInfo, responseData, result);
                }
                if (requestInfo.PartChoiceRequestInfoList.Any())
                {
                    FillDuplicateComponentInfoListByPartChoice(requestInfo, responseData, result);
                }
            }
        }

        /// <summary>
        /// Records one parameter duplicate per matching hit. Each record carries this component,
        /// the hit's HRID, and the parameter name and value that matched.
        /// </summary>
        private void FillDuplicateComponentInfoListByParameter(ComponentRequestInfo requestInfo, List<ResponseItemInfo> responseData, ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            List<ResponseItemInfo> foundList = FindResponseItemInfoListByParameter(responseData, requestInfo.ParameterValue);
            foreach (ResponseItemInfo responseItem in foundList)
            {
                ComponentDuplicateInfoByParameter duplicateInfo = new ComponentDuplicateInfoByParameter(requestInfo.Component, responseItem.Hrid, string.Empty, requestInfo.ParameterName, requestInfo.ParameterValue);
                duplicateInfoList.Add(duplicateInfo);
            }
        }

        /// <summary>
        /// For each part choice, collects hits that match the primary id, then adds alias hits
        /// whose HRID is not already collected. A hit found under several aliases is therefore
        /// reported once per part choice. Every record names the primary manufacturer and part
        /// number, even when the match came through an alias.
        /// </summary>
        private void FillDuplicateComponentInfoListByPartChoice(ComponentRequestInfo requestInfo, List<ResponseItemInfo> responseData, ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            List<ResponseItemInfo> foundList = new List<ResponseItemInfo>();
            foreach (PartChoiceRequestInfo partChoiceRequestInfo in requestInfo.PartChoiceRequestInfoList)
            {
                // The list is reused across part choices, so it is cleared to keep one part
                // choice's hits out of the next.
                foundList.Clear();
                foundList.AddRange(FindResponseItemInfoListByPartChoice(responseData, partChoiceRequestInfo.PartChoiceInfo));
                List<PartChoiceSourceInfo> aliasPartChoiceInfoList = partChoiceRequestInfo.AliasPartChoiceInfoList;
                foreach (PartChoiceSourceInfo aliasPartChoiceInfo in aliasPartChoiceInfoList)
                {
                    foreach (ResponseItemInfo aliasItemInfo in FindResponseItemInfoListByPartChoice(responseData, aliasPartChoiceInfo))
                    {
                        if (!foundList.Exists((ResponseItemInfo i) => Utils.IsSameText(i.Hrid, aliasItemInfo.Hrid)))
                        {
                            foundList.Add(aliasItemInfo);
                        }
                    }
                }
                foreach (ResponseItemInfo responseItem in foundList)
                {
                    ComponentDuplicateInfoByPartChoice duplicateInfo = new ComponentDuplicateInfoByPartChoice(requestInfo.Component, responseItem.Hrid, string.Empty, partChoiceRequestInfo.PartChoiceInfo.Name, partChoiceRequestInfo.PartChoiceInfo.PartNumber);
                    duplicateInfoList.Add(duplicateInfo);
                }
            }
        }

        /// <summary>
        /// Compares with Utils.IsSameText against the value this component sent; hits with empty
        /// parameter data never match.
        /// </summary>
        private List<ResponseItemInfo> FindResponseItemInfoListByParameter(List<ResponseItemInfo> list, string parameterValue)
        {
            return (from i in list
                    where !string.IsNullOrEmpty(i.ParameterData) && Utils.IsSameText(i.ParameterData, parameterValue)
                    select i).ToList();
        }

        /// <summary>
        /// Matches the id as a run bounded by whitespace or the string's ends, with regex
        /// characters in the id escaped. Example: "M1 PN-10" matches "X M1 PN-10 Y" but not "M1
        /// PN-100".
        /// </summary>
        private List<ResponseItemInfo> FindResponseItemInfoListByPartChoice(List<ResponseItemInfo> list, PartChoiceSourceInfo partChoiceInfo)
        {
            string partChoiceId = GetPartChoiceId(partChoiceInfo);
            string pattern = "(^|\\s+)" + Regex.Escape(partChoiceId) + "(\\s+|$)";
            return (from i in list
                    where !string.IsNullOrEmpty(i.PartChoiceData) && Regex.IsMatch(i.PartChoiceData, pattern)
                    select i).ToList();
        }
    }
}
