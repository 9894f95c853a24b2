using Melnotro.Alnevio.Attributes;
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Request Parameters

    [Route("/suppliers")]
    public class RequestSuppliers
    { }

    [Route("/subscription-status")]
    public class RequestSubscriptionStatus
    { }

    [Route("/part-number-suggestions")]
    public class RequestPartNumberSuggestion
    {
        public string PartNumber { get; set; }

        public int Limit { get; set; }
    }

    [Route("/supplier-component")]
    public class RequestSupplierComponentById
    {
        public long SupplierComponentId { get; set; }
    }

    [Route("/supplier-components/by-manufacturer-component")]
    public class RequestSupplierComponentsByManufacturerComponentId
    {
        public long ManufacturerComponentId { get; set; }
    }

    [Route("/supplier-components/by-part-number")]
    public class RequestSupplierComponentsByPartNumber
    {
        public string SupplierName { get; set; }

        public string SupplierPartNumber { get; set; }

        public bool ExactMatch { get; set; }

        public int Limit { get; set; }
    }

    [Route("/supplier-components/by-part-number/melnotro")]
    public class RequestSupplierComponentsByPartNumberForMelnotro : RequestSupplierComponentsByPartNumber
    {
        public List<string> Include { get; set; }

        public string Metadata { get; set; }
    }

    /// <summary>
    /// Supplier components of several manufacturer components, limited to the given suppliers
    /// (all when empty) and, with InStock, to those with stock.
    /// </summary>
    [Route("/supplier-components/melnotro")]
    public class RequestSupplierComponentsForMelnotro
    {
        public List<long> ManufacturerComponentIds { get; set; }

        public bool InStock { get; set; }

        public List<long> SupplierIds { get; set; }

        public List<string> Include { get; set; }

        public string Metadata { get; set; }
    }

    [Route("/pricing")]
    public class RequestPricingForSupplierComponentById
    {
        public long SupplierComponentId { get; set; }
    }

    [Route("/pricing/multiple")]
    public class RequestPricingForMultipleSupplierComponentsById
    {
        public List<long> SupplierComponentIds { get; set; }
    }

    [Route("/stock")]
    public class RequestStockForSupplierComponentById
    {
        public long SupplierComponentId { get; set; }
    }

    [Route("/stock/multiple")]
    public class RequestStockForMultipleSupplierComponentsById
    {
        public List<long> SupplierComponentIds { get; set; }
    }

    [Route("/melnotro-id/set")]
    public class RequestSetMelnotroIdToAlnevioId
    {
        public string MelnotroId { get; set; }

        public long AlnevioId { get; set; }
    }

    /// <summary>
    /// Keyword search; Names are the words every found part must match.
    /// </summary>
    [Route("/components/by-name")]
    public class RequestComponentsForMelnotroByName
    {
        public List<string> Names { get; set; }

        public int Offset { get; set; }

        public int Limit { get; set; }

        public List<string> Include { get; set; }

        public string Metadata { get; set; }

        public bool AllowShadowComponents { get; set; }

        public MelnotroFilterMode? FilterMode { get; set; }

        public string Subject { get; set; }
    }

    /// <summary>
    /// Keyword search narrowed by attribute selections and categories, answered with facets.
    /// </summary>
    [Route("/components/by-features")]
    public class RequestComponentsByFeaturesForMelnotro : RequestComponentsForMelnotroByName
    {
        public List<SelectedAttributeFilter> Selections { get; set; }

        public List<int> Categories { get; set; }

        public string SortBy { get; set; }

        public string SortOrder { get; set; }
    }

    [Route("/components/alternatives")]
    public class ManufacturerComponentByIdWithLimit
    {
        public long ManufacturerComponentId { get; set; }

        public int Limit { get; set; }

        public string Metadata { get; set; }

        public MelnotroFilterMode? FilterMode { get; set; }
    }

    /// <summary>
    /// Part number suggestions for the start of a part number.
    /// </summary>
    [Route("/components/suggestions")]
    public class Request
    {
        public string Name { get; set; }

        public int Limit { get; set; }

        public string Metadata { get; set; }

        public MelnotroFilterMode? FilterMode { get; set; }
    }

    [Route("/components/categories")]
    public class RequestComponentsCategories
    { }

    /// <summary>
    /// Lookup by supplier part numbers, best matches first.
    /// </summary>
    [Route("/components/by-supplier-part-number")]
    public class RequestComponentsWithWeighting
    {
        public List<ManufacturerComponentBySupplierPartNumberQueryItem> QueryItems { get; set; }

        public List<string> Include { get; set; }

        public int Limit { get; set; }

        public bool ExactMatch { get; set; }

        public string Metadata { get; set; }
    }

    public class ManufacturerComponentByPartNumberQueryItem
    {
        public string ManufacturerName { get; set; }

        public string ManufacturerPartNumber { get; set; }
    }

    /// <summary>
    /// FilterType is "Equals" (Values are value ids) or "InRange" (Values are start and end).
    /// </summary>
    public class SelectedAttributeFilter
    {
        public string Id { get; set; }

        public string FilterType { get; set; }

        public List<string> Values { get; set; }
    }

    #endregion Request Parameters
}
