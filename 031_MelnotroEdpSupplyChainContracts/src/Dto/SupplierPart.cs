using System;
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    /// <summary>
    /// A supplier's offer of a manufacturer part. Two offers are equal when supplier name and
    /// supplier part number match.
    /// </summary>
    public class SupplierPart
    {
        public string SupplierName { get; set; }

        public string SupplierPartNumber { get; set; }

        public string SupplierUrl { get; set; }

        public string Currency { get; set; }

        public IList<PriceBreak> PriceBreaks { get; set; }

        public IList<Stock> Stocks { get; set; }

        public int AvailableQuantity { get; set; }

        public IList<string> Packaging { get; set; }

        public DateTime? LastUpdatedAt { get; set; }

        /// <summary>
        /// Last update as display text, e.g. "Updated 2 days ago".
        /// </summary>
        public string LastUpdated { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SupplierPart;
            return other != null && SupplierName == other.SupplierName && SupplierPartNumber == other.SupplierPartNumber;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (SupplierName?.GetHashCode() ?? 0) * 397 ^ (SupplierPartNumber?.GetHashCode() ?? 0);
            }
        }
    }
}
