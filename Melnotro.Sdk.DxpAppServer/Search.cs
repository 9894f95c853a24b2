using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages;
using Newtonsoft.Json;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>Client of the REST search service (the index of vault revisions).</summary>
    public class SearchRestClient : ServiceClientBase
    {
        public SearchRestClient(string serviceUrl, string apiVersion) : base(serviceUrl)
        {
            ApiVersion = apiVersion;
        }

        public string ApiVersion { get; }

        public string SessionId
        {
            get => SessionID;
            set => SessionID = value;
        }

        public Task<SearchResponse> SearchAsync(SearchRequest request, CancellationToken cancellationToken = default(CancellationToken))
            => CallAsync<SearchResponse>("Search.Search", new { ApiVersion, Request = request }, cancellationToken);
    }

    public class SearchRestClientSM : SearchRestClient
    {
        public SearchRestClientSM(string serviceUrl, string apiVersion) : base(serviceUrl, apiVersion)
        {
        }
    }

    /// <summary>
    /// Decoded names of parameter fields of the index: "{name}_T@x^{unit type GUID}" holds the
    /// value in base units, "{name}_S@x^" its text and "{name}_D@x^" a dynamic (part choice) value.
    /// </summary>
    public static class VaultTypedParameterFieldHelper
    {
        public const string TypedMark = "_T@x^";
        public const string TextMark = "_S@x^";
        public const string DynamicMark = "_D@x^";

        public static bool IsTyped(string fieldName, out string name, out string typeGuid)
        {
            var index = (fieldName ?? string.Empty).IndexOf(TypedMark, StringComparison.Ordinal);
            name = index > 0 ? fieldName.Substring(0, index) : null;
            typeGuid = index > 0 ? fieldName.Substring(index + TypedMark.Length) : null;
            return index > 0;
        }

        public static bool IsText(string fieldName, out string name) => HasMark(fieldName, TextMark, out name);

        public static bool IsDynamic(string fieldName, out string name) => HasMark(fieldName, DynamicMark, out name);

        private static bool HasMark(string fieldName, string mark, out string name)
        {
            var marked = fieldName != null && fieldName.Length > mark.Length && fieldName.EndsWith(mark, StringComparison.Ordinal);
            name = marked ? fieldName.Substring(0, fieldName.Length - mark.Length) : null;
            return marked;
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// The text as the index writes field names: each character other than an ASCII letter
        /// or digit becomes "_x" + its four hex digits + "_", e.g. "Part Number" gives "Part_x0020_Number".
        /// </summary>
        public static string ToHexEncodedSpecialChars(this string text)
        {
            var result = new System.Text.StringBuilder();
            foreach (var c in text ?? string.Empty)
            {
                if (c < 128 && char.IsLetterOrDigit(c))
                {
                    result.Append(c);
                }
                else
                {
                    result.Append("_x").Append(((int)c).ToString("X4")).Append('_');
                }
            }

            return result.ToString();
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search
{
    [JsonConverter(typeof(SearchConditionConverter<DtoSearchCondition>))]
    public abstract class DtoSearchCondition
    {
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.SearchConditions
{
    public class DtoSearchConditionTerm
    {
        public string Field { get; set; }
        public string Value { get; set; }
    }

    public class DtoSearchConditionStrictQuery : DtoSearchCondition
    {
        public DtoSearchConditionStrictQuery()
        {
        }

        public DtoSearchConditionStrictQuery(string field, string value)
        {
            Term = new DtoSearchConditionTerm { Field = field, Value = value };
        }

        public DtoSearchConditionTerm Term { get; set; }
    }

    /// <summary>Matches a field holding the value anywhere, '*' and '?' standing for any text / character.</summary>
    public class DtoSearchConditionWildcardQuery : DtoSearchCondition
    {
        public DtoSearchConditionWildcardQuery()
        {
        }

        public DtoSearchConditionWildcardQuery(string field, string value)
        {
            Term = new DtoSearchConditionTerm { Field = field, Value = value };
        }

        public DtoSearchConditionTerm Term { get; set; }
    }

    public class DtoSearchConditionRangeQuery : DtoSearchCondition
    {
        public string Field { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public class DtoSearchConditionBooleanQueryItem
    {
        public DtoSearchConditionOccur Occur { get; set; }
        public DtoSearchCondition Item { get; set; }
    }

    public class DtoSearchConditionBooleanQuery : DtoSearchCondition
    {
        public List<DtoSearchConditionBooleanQueryItem> Items { get; set; } = new List<DtoSearchConditionBooleanQueryItem>();
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums
{
    public enum DtoSearchConditionOccur
    {
        Must,
        Should,
        MustNot
    }

    public enum DtoSortOrder
    {
        Ascending = 0,
        Asc = Ascending,
        ASC = Ascending,
        Descending = 1,
        Desc = Descending,
        DESC = Descending
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request
{
    public class DtoSortSearchField
    {
        public DtoSortSearchField()
        {
        }

        public DtoSortSearchField(string name, DtoSortOrder order)
        {
            Name = name;
            Order = order;
        }

        /// <summary>Field to sort by; "&lt;score&gt;" is the relevance.</summary>
        public string Name { get; set; }
        public DtoSortOrder Order { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.Search.Definition
{
    using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response;

    public class DtoDocument
    {
        public DtoDocumentField[] Fields { get; set; } = new DtoDocumentField[0];
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.Search.Definition.Enums
{
    public enum DtoFieldType
    {
        String,
        Number,
        /// <summary>OLE automation date as a number.</summary>
        DateTime
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Response
{
    using Melnotro.Sdk.DxpAppServer.Contracts.Search.Definition;
    using Melnotro.Sdk.DxpAppServer.Contracts.Search.Definition.Enums;

    public class DtoScoredDocument : DtoDocument
    {
        public double Score { get; set; }
    }

    public class DtoDocumentField
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public DtoFieldType FieldType { get; set; }
    }

    public class DtoFacet
    {
        public string FacetName { get; set; }
        public DtoFacetCounter[] Counters { get; set; } = new DtoFacetCounter[0];
        public bool SupportRange { get; set; }
        public string MinValue { get; set; }
        public string MaxValue { get; set; }
    }

    public class DtoFacetCounter
    {
        public string Value { get; set; }
        public int Count { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.SearchService.Messages
{
    public class SearchRequest
    {
        public DtoSearchCondition Condition { get; set; }
        public int Start { get; set; }
        public int Limit { get; set; }
        /// <summary>Fields to send back; none means all.</summary>
        public string[] ReturnFields { get; set; }
        public bool IncludeFacets { get; set; }
        public bool UseOnlyBestFacets { get; set; }
        public DtoSortSearchField[] SortFields { get; set; } = new DtoSortSearchField[0];
        /// <summary>Compare field names without regard to case.</summary>
        public bool IgnoreCaseFieldNames { get; set; }
    }

    public class SearchResponse
    {
        public DtoScoredDocument[] Documents { get; set; }
        public int Total { get; set; }
        public DtoFacet[] FacetedCounters { get; set; }
        public bool Success { get; set; } = true;
        public string Error { get; set; }
    }
}
