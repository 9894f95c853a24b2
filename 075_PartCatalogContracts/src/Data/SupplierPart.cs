/*
 * Data contract for one supplier's offer on a manufacturer part: SKU, link, currency, price
 * breaks, per-location stock, available quantity and packaging; with no constructor, every list is
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Data
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class SupplierPart
    {
        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string Sku { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string SupplierUrl { get; set; }

        /// <summary>
        /// The update time exists twice, as this nullable DateTime and as the string LastUpdated;
        /// nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public DateTime? LastUpdatedAt { get; set; }

        [DataMember]
        public string LastUpdated { get; set; }

        [DataMember]
        public List<PriceItem> PriceItems { get; set; }

        [DataMember]
        public List<StockItem> StockItems { get; set; }

        [DataMember]
        public int AvailableQuantity { get; set; }

        [DataMember]
        public List<string> Packaging { get; set; }
    }
}
