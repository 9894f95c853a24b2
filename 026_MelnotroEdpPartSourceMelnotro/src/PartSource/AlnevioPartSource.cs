/*
 * Adapts an Alnevio search manager to the part-source interfaces. Keyword, supplier-part-number
 * and manufacturer-part-number searches each build a request, set a live session from the options,
 * block on the search manager's async call, and wrap each returned model as an AlnevioSupplierItem
 * inside a single PartSearchResult. Preferences are read through a delegate at each use, so later
 * preference changes apply to later calls. Lookup by identifiers splits the identifiers into
 * id-based and MPN-based groups, runs up to two batch requests as parallel tasks, and matches the
 * results back to each identifier. Search errors become failed results carrying the exception
 * message, while batch errors are rethrown as a LogException with timing and input details.
 */
using Melnotro.Alnevio;
using Melnotro.Alnevio.Dto;
using Melnotro.Edp.PartSource.Melnotro.Exceptions;
using Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.PartSource.Melnotro.SearchManager;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suggestions;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Suggestions;
using Newtonsoft.Json;
using PartSource.Interface;
using PartSource.Interface.Data;
using PartSource.Interface.Preference;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Melnotro.Edp.PartSource.Melnotro.PartSource
{
    public class AlnevioPartSource : IAlnevioPartSource, IPartSource
    {
        private readonly AlnevioSearchManager searchManager;
        private readonly IAlnevioClient alnevioClient;
        private readonly Func<AlnevioPreference> getPreference;

        /// <summary>
        /// Both static values come from the search manager's provider info, so the instance
        /// PartSourceName matches what the search manager reports.
        /// </summary>
        public static string AlnevioPartSourceGuid => AlnevioSearchManager.PartProviderInfo.Guid;
        public static string AlnevioPartSourceName => AlnevioSearchManager.PartProviderInfo.Name;

        /// <summary>
        /// Chains to the main constructor, using SearchManager.Alnevio.Client as the client.
        /// </summary>
        public AlnevioPartSource(IPartSourcePreferenceManager preferenceManager, string partSourceGuid)
            : this(preferenceManager, partSourceGuid, SearchManager.Alnevio.Client)
        {
        }

        public AlnevioPartSource(IPartSourcePreferenceManager preferenceManager, string partSourceGuid, IAlnevioClient alnevioClient)
        {
            this.PartSourceGuid = partSourceGuid;
            this.alnevioClient = alnevioClient;

            // Preferences are read on each call and cast to AlnevioPreference, so a preference
            // manager returning another type fails only at first use.
            this.getPreference = () => (AlnevioPreference)preferenceManager.GetPreferences();
            // The search manager gets the same client and the same preference delegate, so it
            // reads preferences when a call is made, not at construction.
            searchManager = new AlnevioSearchManager(alnevioClient, getPreference);
        }

        /// <summary>
        /// The enum value is cast to byte and then widened to int for the interface.
        /// </summary>
        public int PartSourceType => (byte)PartSourceTypes.SdkPowered;

        public string PartSourceGuid { get; }

        public string PartSourceName => AlnevioPartSourceName;

        /// <summary>
        /// With no selected suppliers, returns one successful empty result at the request offset
        /// and never calls the search manager.
        /// </summary>
        public IEnumerable<PartSearchResult> SearchByKeyWord(PartSearchRequest request)
        {
            var selectedSuppliers = getPreference().SelectedSuppliers;
            if (!selectedSuppliers.Any())
            {
                return new[] { CreateEmptyPartSearchResult(request.Offset) };
            }

            var searchRequest = new SearchRequest
            {
                SearchData = request.SearchValue,
                Offset = request.Offset,
                Size = request.PageSize,
                Options = GetOptions(request.Options),
                Metadata = MetadataHelper.TryParseMetadata(request.Options)
            };

            // Only the InStock flag of the filter is passed on; any other filter flags are not
            // forwarded.
            var inStock = request.Filter.HasFlag(PartItemFilter.InStock);
            searchRequest.InStock = inStock;

            try
            {
                // Must run before the search so the live session id carried in the options is set
                // on the search manager.
                Prepare(request.Options);

                // Blocking on Result wraps any failure in an AggregateException, so the error
                // message stored below is the aggregate's message.
                var result = searchManager.SearchAsync(searchRequest, default).Result;

                // BuildModels receives the raw request options. Each model is wrapped with the
                // preferences read at that moment, and the delegate is called once per item.
                var alnevioSupplierItems = result.ManufacturerParts.ToArray()
                    //map the live/metadata results
                    .BuildModels(request.Options)
                    .Select(relationshipModel => new AlnevioSupplierItem(relationshipModel, getPreference()))
                    .Cast<PartItem>()
                    .ToList();

                // The next offset is the request offset plus the number of parts returned; for
                // example, offset 20 with 10 parts gives 30. TotalNumber is the server's
                // TotalFound, not the page size.
                return new[] { CreatePartSearchResult(alnevioSupplierItems, result.TotalFound, request.Offset + result.ManufacturerParts.Count) };
            }
            catch (Exception ex)
            {
                return new[] { CreateFaultedPartSearchResult(ex) };
            }
        }

        /// <summary>
        /// Unlike the keyword search, there is no supplier check. A successful call with no parts
        /// falls through to the empty result at the request offset.
        /// </summary>
        public IEnumerable<PartSearchResult> SearchBySupplierPartNumber(SupplierSearchRequest request)
        {
            try
            {
                var getBySpnRequest = new GetBySpnRequest(request.SupplierName, request.SearchValue)
                {
                    Options = GetOptions(request.Options),
                    Metadata = MetadataHelper.TryParseMetadata(request.Options)
                };

                Prepare(request.Options);

                var result = searchManager.GetAsync(getBySpnRequest, default).Result;

                if (result.ManufacturerParts.Any())
                {
                    var alnevioSupplierItems = result.ManufacturerParts.ToArray()
                        //map the live/metadata results
                        .BuildModels(request.Options)
                        .Select(relationshipModel => new AlnevioSupplierItem(relationshipModel, getPreference()))
                        .Cast<PartItem>()
                        .ToList();

                    // Total and offset are both the returned count; for example, 3 parts gives
                    // TotalNumber 3 and Offset 3, whatever the request offset was.
                    return new[] { CreatePartSearchResult(alnevioSupplierItems, result.ManufacturerParts.Count, result.ManufacturerParts.Count) };
                }
            }
            catch (Exception ex)
            {
                return new[] { CreateFaultedPartSearchResult(ex) };
            }

            return new List<PartSearchResult> { CreateEmptyPartSearchResult(request.Offset) };
        }

        /// <summary>
        /// There is no empty-result branch. Zero parts still produce a successful result with an
        /// empty list. The offset is the returned count, not the request offset plus that count.
        /// </summary>
        public IEnumerable<PartSearchResult> SearchByManufacturerPartNumber(ManufacturerSearchRequest request)
        {
            try
            {
                var partsRequest = new PartsRequest
                {
                    ProviderInfo = searchManager.ProviderInfo,
                    Options = GetOptions(request.Options),
                    Descriptor = new PartDescriptor(request.ManufacturerName, request.SearchValue),
                    Metadata = MetadataHelper.TryParseMetadata(request.Options)
                };

                Prepare(request.Options);

                var result = searchManager.GetAsync(partsRequest, default).Result;

                var alnevioSupplierItems = result.ManufacturerParts.ToArray()
                    //map the live/metadata results
                    .BuildModels(request.Options)
                    .Select(relationshipModel => new AlnevioSupplierItem(relationshipModel, getPreference()))
                    .Cast<PartItem>()
                    .ToList();

                return new[] { CreatePartSearchResult(alnevioSupplierItems, result.TotalFound, result.ManufacturerParts.Count) };
            }
            catch (Exception ex)
            {
                return new[] { CreateFaultedPartSearchResult(ex) };
            }
        }

        /// <summary>
        /// There is no try/catch here, so failures from the search manager propagate to the caller.
        /// </summary>
        public List<Supplier> GetAllSuppliers()
        {
            var all = searchManager.GetAllSuppliers();
            return all.Select(LegacyConverters.Convert).ToList();
        }

        /// <summary>
        /// Suggestions are capped at 10. A null or empty suggestion list gives an empty list, and
        /// any exception gives null, so callers can tell a failure from having no matches.
        /// </summary>
        public List<PartNumberSuggestion> GetPartNumberSuggestion(string partNumber)
        {
            try
            {
                var request = new SuggestionsRequest
                {
                    SearchString = partNumber,
                    Size = 10
                };

                var result = searchManager.GetSuggestionsAsync(request, default).Result;

                if (result.Suggestions == null || result.Suggestions.Count == 0)
                {
                    return new List<PartNumberSuggestion>(0);
                }

                return result.Suggestions.Select(LegacyConverters.Convert).ToList();
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Removes the metadata and live-session entries, which travel separately as Metadata and
        /// through Prepare. A null result becomes an empty set, and duplicate options collapse into
        /// one entry.
        /// </summary>
        private static ISet<string> GetOptions(IEnumerable<string> options)
        {
            var t = options.DeleteMetadata().DeleteLiveSession();
            return new HashSet<string>(t ?? Enumerable.Empty<string>());
        }

        /// <summary>
        /// ErrorMessage carries only the exception's own Message; inner exceptions and the stack
        /// trace are dropped.
        /// </summary>
        private PartSearchResult CreateFaultedPartSearchResult(Exception ex)
        {
            return new PartSearchResult()
            {
                PartSourceName = PartSourceName,
                PartSourceGuid = PartSourceGuid,
                IsSuccess = false,
                ErrorMessage = ex.Message
            };
        }

        /// <summary>
        /// Successful result with an empty list, used when there is nothing to search or nothing
        /// was found.
        /// </summary>
        private PartSearchResult CreateEmptyPartSearchResult(int offset)
        {
            return new PartSearchResult()
            {
                PartSourceName = PartSourceName,
                PartSourceGuid = PartSourceGuid,
                IsSuccess = true,
                PartItems = Enumerable.Empty<PartItem>().ToList(),
                TotalNumber = 0,
                Offset = offset
            };
        }

        /// <summary>
        /// Offset and total are longs here, although CreateEmptyPartSearchResult takes an int
        /// offset.
        /// </summary>
        private PartSearchResult CreatePartSearchResult(IEnumerable<PartItem> partItems, long total, long offset)
        {
            return new PartSearchResult()
            {
                PartSourceName = PartSourceName,
                PartSourceGuid = PartSourceGuid,
                IsSuccess = true,
                PartItems = partItems,
                TotalNumber = total,
                Offset = offset
            };
        }

        /// <summary>
        /// Null or empty options leave the current live session unchanged. Otherwise the session id
        /// read from the options is set on the shared search manager, so it affects every later
        /// request made through it.
        /// </summary>
        private void Prepare(IReadOnlyCollection<string> options)
        {
            if (options == null || !options.Any())
            {
                return;
            }

            searchManager.SetLiveSession(options.GetLiveSessionId());
        }

        public int GetTypeOfPartChoice()
        {
            return (int)AlnevioSearchManager.PartChoiceType;
        }

        /// <summary>
        /// Output holds only the identifiers that matched, in input order, so it can be shorter
        /// than the input. A PartId takes precedence over Mpn plus manufacturer. An identifier with
        /// neither is skipped, and when several items match, the first one is used.
        /// </summary>
        public IEnumerable<PartItemResult> GetPartItemsByIdentifiers(IEnumerable<PartChoiceIdentifier> listOfIdentifier, List<string> options)
        {
            var listOfResults = new List<PartItemResult>();
            // Materialises the identifiers once so they are not enumerated again for both the
            // batch fetch and the matching loop.
            var listOfIdentifierList = listOfIdentifier as IList<PartChoiceIdentifier> ?? listOfIdentifier.ToList();
            // A LogException from the batch fetch is not caught here, so it reaches the caller.
            var resultListSupplierItemWithId = GetSupplierItemsByMultiplePartIdentifier(listOfIdentifierList, options).ToList();

            foreach (var identifier in listOfIdentifierList)
            {
                AlnevioSupplierItemWithId relationshipModel = null;
                if (!string.IsNullOrEmpty(identifier.PartId))
                {
                    // Ids are compared ordinally and case-sensitively, while the MPN and
                    // manufacturer comparison below ignores case.
                    relationshipModel = resultListSupplierItemWithId.FirstOrDefault(p => string.Equals(p.Identifier.Id, identifier.PartId));
                }
                else if (!string.IsNullOrEmpty(identifier.Mpn) && !string.IsNullOrEmpty(identifier.ManufacturerName))
                {
                    relationshipModel = resultListSupplierItemWithId
                        .FirstOrDefault(p => string.Equals(p.Identifier.Mpn, identifier.Mpn, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(p.Identifier.ManufacturerName, identifier.ManufacturerName, StringComparison.OrdinalIgnoreCase));
                }
                if (relationshipModel != null)
                {
                    listOfResults.Add(new PartItemResult { IsSuccess = true, Identifier = identifier, Result = relationshipModel.Item });
                }
            }

            return listOfResults;
        }

        /// <summary>
        /// Uses the same split as GetPartItemsByIdentifiers, so each identifier is requested in the
        /// same way it is later matched.
        /// </summary>
        private IEnumerable<AlnevioSupplierItemWithId> GetSupplierItemsByMultiplePartIdentifier(
            IEnumerable<PartChoiceIdentifier> listOfIdentifier, List<string> options)
        {
            var listOfResults = new List<AlnevioSupplierItemWithId>();
            var listOfIdentifierList = listOfIdentifier as IList<PartChoiceIdentifier> ?? listOfIdentifier.ToList();

            var listOfManufacturerComponentId = new List<string>();
            var listOfMpn = new List<PartChoiceIdentifier>();
            foreach (var identifier in listOfIdentifierList)
            {
                if (!string.IsNullOrEmpty(identifier.PartId))
                {
                    listOfManufacturerComponentId.Add(identifier.PartId);
                }
                else if (!string.IsNullOrEmpty(identifier.Mpn) && !string.IsNullOrEmpty(identifier.ManufacturerName))
                {
                    listOfMpn.Add(identifier);
                }
            }

            // Tasks are created unstarted so that both can be started together below and timed
            // with one stopwatch.
            var listOfTasksToRun = new List<Task<IEnumerable<AlnevioSupplierItemWithId>>>();

            if (listOfManufacturerComponentId.Any())
            {
                listOfTasksToRun.Add(new Task<IEnumerable<AlnevioSupplierItemWithId>>(() => GetPartItemByAlnevioId(listOfManufacturerComponentId, options)));
            }

            if (listOfMpn.Any())
            {
                listOfTasksToRun.Add(new Task<IEnumerable<AlnevioSupplierItemWithId>>(() => GetPartItemByMpn(listOfMpn, options)));
            }

            //Log all tasks workloads
            var sw = new Stopwatch();
            try
            {
                sw.Start();
                // Both tasks call Prepare and then query the same search manager at the same time.
                listOfTasksToRun.ForEach(t => t.Start());

                var tasksArray = listOfTasksToRun.ToArray();
                // With no tasks, the array is empty, WaitAll returns at once, and the result is an
                // empty list. If any task faults, WaitAll throws an AggregateException, handled
                // below.
                Task.WaitAll(tasksArray);
                foreach (var t in listOfTasksToRun)
                {
                    // BuildPartItems returns a deferred query, so the AlnevioSupplierItem objects
                    // are built here on the calling thread during AddRange.
                    listOfResults.AddRange(t.Result);
                }

                sw.Stop();
            }
            catch (AggregateException ex)
            {
                sw.Stop();
                // ThrowLogException always throws, so the return below is reached only on success.
                ThrowLogException(sw, listOfIdentifier, options, ex);
            }
            return listOfResults;
        }

        private IEnumerable<AlnevioSupplierItemWithId> GetPartItemByAlnevioId(IEnumerable<string> listOfComponentId, List<string> options)
        {
            // A single batch request carries all collected ids; results are flattened so that
            // matching works on a flat list of parts.
            var request = BatchPartsRequest.CreateFromIds(searchManager.ProviderInfo, listOfComponentId);
            request.Options = GetOptions(options);
            request.Metadata = MetadataHelper.TryParseMetadata(options);

            Prepare(options);

            // This blocks inside a worker task; a failure faults the task and reaches WaitAll in
            // GetSupplierItemsByMultiplePartIdentifier.
            var resultBatchParts = searchManager.GetBatchAsync(request, default).Result;
            var listOfParts = resultBatchParts.FlattenAllManufacturerParts();

            return BuildPartItems(listOfParts, options);
        }

        private IEnumerable<AlnevioSupplierItemWithId> GetPartItemByMpn(
            IEnumerable<PartChoiceIdentifier> listOfIdentifier, List<string> options)
        {
            // One descriptor per identifier, built in the same manufacturer-then-MPN order used by
            // PartDescriptor in SearchByManufacturerPartNumber.
            var request = new BatchPartsRequest();
            request.ProviderInfo = searchManager.ProviderInfo;
            request.Descriptors = listOfIdentifier
                .Select(item => new PartDescriptor(item.ManufacturerName, item.Mpn)).ToList();
            request.Options = GetOptions(options);
            request.Metadata = MetadataHelper.TryParseMetadata(options);

            Prepare(options);

            var requestResult = searchManager.GetBatchAsync(request, default).Result;
            var listOfParts = requestResult.FlattenAllManufacturerParts();

            return BuildPartItems(listOfParts, options);
        }

        /// <summary>
        /// Returns a lazy sequence. The Identifier built from each model's manufacturer part is
        /// what GetPartItemsByIdentifiers matches against.
        /// </summary>
        private IEnumerable<AlnevioSupplierItemWithId> BuildPartItems(IEnumerable<ManufacturerPart> parts, List<string> options)
        {
            var models = parts.BuildModels(options);
            return models
                .Select(relationshipModel => new AlnevioSupplierItemWithId
                {
                    Item = new AlnevioSupplierItem(relationshipModel, getPreference()),
                    Identifier = PartId.FromPart(relationshipModel.ManufacturerPart)
                });
        }

        /// <summary>
        /// The message lists the elapsed milliseconds, then the identifiers, then the options, each
        /// separated by ";" and framed by dashed lines.
        /// </summary>
        private void ThrowLogException(Stopwatch sw,
            IEnumerable<PartChoiceIdentifier> listOfIdentifier, List<string> options, Exception ex)
        {
            var listOfPartChoiceIdentifierString = string.Join(";",
                listOfIdentifier.Select(PartChoiceIdentifierToString));
            var optionsString = string.Join(";", options);

            var message = new StringBuilder();
            message.AppendLine(string.Format("Execution time: {0}ms", sw.ElapsedMilliseconds));
            message.AppendLine("----------------------");
            message.AppendLine("Parts:" + listOfPartChoiceIdentifierString);

            // The Options line is left out when the joined options string is empty.
            if (!string.IsNullOrEmpty(optionsString))
            {
                message.AppendLine("Options:" + optionsString);
            }
            message.AppendLine("----------------------");

            // Only the aggregate's first inner exception is kept as the cause and message. With no
            // inner exception, both are null.
            throw new LogException(ex.InnerException?.Message, message.ToString(), ex.InnerException);
        }

        /// <summary>
        /// A null identifier gives an empty string. Every field, including the last, ends with a
        /// comma; for example, an identifier with only Mpn "X1" set gives
        /// "PartId=,Mpn=X1,ManufacturerName=,PartSourceGuid=,PartChoiceGuid=," followed by the
        /// PartChoiceType entry.
        /// </summary>
        private string PartChoiceIdentifierToString(PartChoiceIdentifier partChoice)
        {
            if (partChoice == null)
            {
                return string.Empty;
            }

            var listOfParams = new StringBuilder();
            listOfParams.Append("PartId=" + partChoice.PartId + ",");
            listOfParams.Append("Mpn=" + partChoice.Mpn + ",");
            listOfParams.Append("ManufacturerName=" + partChoice.ManufacturerName + ",");
            listOfParams.Append("PartSourceGuid=" + partChoice.PartSourceGuid + ",");
            listOfParams.Append("PartChoiceGuid=" + partChoice.PartChoiceGuid + ",");
            listOfParams.Append(string.Format(@"{0}={1},",
                "PartChoiceType", partChoice.PartChoiceType));
            return listOfParams.ToString();
        }
    }
}
