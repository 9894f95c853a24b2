/*
 * Describes stock at one location: quantity, lead time as text and an optional validity date.
 */
using System;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public class Stock
    {
        public string Location { get; set; }

        public decimal Quantity { get; set; }

        public string LeadTime { get; set; }

        public DateTime? ValidDate { get; set; }
    }
}
