using System;
using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    /// <summary>
    /// One supplier's offer (SKU) of a manufacturer component.
    /// </summary>
    public class SupplierComponent
    {
        public long SupplierComponentId { get; set; }

        public long ManufacturerComponentId { get; set; }

        public long SupplierId { get; set; }

        public string SupplierName { get; set; }

        public string SupplierPartNumber { get; set; }

        public string DetailUrl { get; set; }

        public List<string> Packaging { get; set; }

        public DateTime? LastUpdated { get; set; }
    }

    public class StockItem
    {
        public string LocationName { get; set; }

        public long Quantity { get; set; }

        public string LeadTime { get; set; }

        public DateTime? ValidDate { get; set; }
    }

    /// <summary>
    /// Stock of one supplier component, as CurrentPrice is its prices.
    /// </summary>
    public class Stock
    {
        public Stock()
        {
            StockItems = new List<StockItem>();
        }

        public long SupplierComponentId { get; set; }

        public bool IsRealtime { get; set; }

        public List<StockItem> StockItems { get; set; }
    }

    public class Supplier
    {
        public long SupId { get; set; }

        public string SupName { get; set; }

        public bool IsPreferred { get; set; }

        public List<string> Aliases { get; set; }
    }

    #endregion Response Data
}
