using System;
using System.Collections.Generic;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>
    /// Client of the part catalog service: manufacturer parts known to the workspace, part choices
    /// of its components and the part sources (suppliers) in use.
    /// </summary>
    public class PartCatalog2Client : ServiceClientBase
    {
        public PartCatalog2Client(string serviceUrl) : base(serviceUrl)
        {
        }

        public IReadOnlyCollection<PartSearchResponse> SearchPartByKeyWord(PartSearchRequest request) => Search("Keyword", request);

        public IReadOnlyCollection<PartSearchResponse> SearchPartByManufacturerPartNumber(PartSearchRequest request) => Search("ManufacturerPartNumber", request);

        public IReadOnlyCollection<PartSearchResponse> SearchPartBySupplierPartNumber(PartSearchRequest request) => Search("SupplierPartNumber", request);

        private IReadOnlyCollection<PartSearchResponse> Search(string by, PartSearchRequest request)
            => Call<List<PartSearchResponse>>("PartCatalog.SearchParts", new { By = by, Request = request });

        /// <summary>Manufacturer parts of the given components, one entry a component.</summary>
        public IReadOnlyCollection<ComponentDynamicData> GetComponentDynamicData(string[] itemGuids, string[] options)
            => Call<List<ComponentDynamicData>>("PartCatalog.GetComponentDynamicData", new { ItemGuids = itemGuids, Options = options });

        public IReadOnlyCollection<PartChoice> GetPartChoicesInfo(PartIdentifier partIdentifier)
            => Call<List<PartChoice>>("PartCatalog.GetPartChoices", new { Part = partIdentifier });

        public IReadOnlyCollection<PartChoice> GetPartChoicesByComponent(string itemGuid)
            => GetPartChoicesByMultipleComponents(new[] { itemGuid });

        public IReadOnlyCollection<PartChoice> GetPartChoicesByMultipleComponents(string[] itemGuids)
            => Call<List<PartChoice>>("PartCatalog.GetPartChoices", new { ItemGuids = itemGuids });

        public void UpsertPartChoices(PartChoiceChange[] changes) => Call("PartCatalog.UpsertPartChoices", new { Changes = changes });

        public IReadOnlyCollection<PartSource> GetActiveSuppliers(string sessionId)
            => Call<List<PartSource>>("PartCatalog.GetActiveSuppliers", new { SessionId = sessionId });

        public IReadOnlyCollection<PartSourceOptions> GetPartSourceOptions(string sessionId)
            => Call<List<PartSourceOptions>>("PartCatalog.GetPartSourceOptions", new { SessionId = sessionId });
    }

    public class PartCatalog2ClientSM : PartCatalog2Client
    {
        public PartCatalog2ClientSM(string serviceUrl) : base(serviceUrl)
        {
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy
{
    [Flags]
    public enum FilterPartItem
    {
        None = 0,
        InStock = 1,
        RoHS = 2,
        LeadFree = 4
    }

    public class PartSearchRequest
    {
        public string SearchValue { get; set; }
        public FilterPartItem FilterPartItem { get; set; }
        public int PageSize { get; set; }
        public int Offset { get; set; }
        /// <summary>"Name=Value" options, e.g. "ManufacturerName=..." or "SupplierName=...".</summary>
        public string[] Options { get; set; } = new string[0];
    }

    /// <summary>The answer of one part source to a search.</summary>
    public class PartSearchResponse
    {
        public string PartSourceName { get; set; }
        public string PartSourceGuid { get; set; }
        public long TotalNumber { get; set; }
        public long Offset { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsSuccess { get; set; }
        public ManufacturerPart[] ManufacturerParts { get; set; }
    }

    public class ManufacturerPart
    {
        public string PartId { get; set; }
        public string ManufacturerName { get; set; }
        public string[] ManufacturerAliases { get; set; }
        public string Mpn { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string ProductPhotoUrl { get; set; }
        public string[] SupportingDocuments { get; set; }
        public ParameterPart[] Parameters { get; set; }
        public SupplierPart[] SupplierParts { get; set; }
        public int? LifeCycleStatusId { get; set; }
        public string LifeCycleStatusName { get; set; }
        public int? Rank { get; set; }
        public string[] Packaging { get; set; }
    }

    public class ParameterPart
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string ParamUnit { get; set; }
    }

    public class SupplierPart
    {
        public string SupplierName { get; set; }
        public string Sku { get; set; }
        public string Currency { get; set; }
        public string SupplierUrl { get; set; }
        public DateTime? LastUpdatedAt { get; set; }
        public string LastUpdated { get; set; }
        public PriceItem[] PriceItems { get; set; }
        public StockItem[] StockItems { get; set; }
        public int AvailableQuantity { get; set; }
        public string[] Packaging { get; set; }
    }

    public class PriceItem
    {
        public int BreakQuantity { get; set; }
        public decimal Price { get; set; }
        public string Location { get; set; }
        public string Currency { get; set; }
    }

    public class StockItem
    {
        public string LocationName { get; set; }
        public decimal Quantity { get; set; }
    }

    public class ComponentDynamicData
    {
        public string ComponentGuid { get; set; }
        public ManufacturerPart[] ManufacturerParts { get; set; }
    }

    public class PartIdentifier
    {
        public string PartSourceGuid { get; set; }
        public string PartId { get; set; }
        public string Mpn { get; set; }
        public string ManufacturerName { get; set; }
    }

    /// <summary>A manufacturer part chosen for a component (item).</summary>
    public class PartChoice
    {
        public string Guid { get; set; }
        public string ComponentGuid { get; set; }
        public DateTime CreateDate { get; set; }
        public string PartSourceGuid { get; set; }
        public string PartId { get; set; }
        public string Mpn { get; set; }
        public string ManufacturerName { get; set; }
        public string Description { get; set; }
        public int Type { get; set; }
        public int? Rank { get; set; }
    }

    public enum ActionPartChoice
    {
        None,
        Create,
        Update,
        Delete
    }

    public class PartChoiceChange
    {
        public ActionPartChoice Action { get; set; }
        public PartChoice PartChoice { get; set; }
    }

    public class PartSource
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        /// <summary>0 unknown, 1 cloud, 2 ODBC, 3 internal.</summary>
        public int PartSourceType { get; set; }
        public string Hrid { get; set; }
        public PartSourceOptions Options { get; set; }
    }

    public class PartSourceOptions
    {
        public string Guid { get; set; }
        public string PartSourceGuid { get; set; }
        public string Data { get; set; }
        public int? Interval { get; set; }
    }
}
