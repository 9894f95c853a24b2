using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.SupplyChain.Views.Dto.SupplierParts
{
    /// <summary>
    /// A supplier offer as shown: its prices in the target currency, the best price break for the
    /// order quantity and the rated statuses.
    /// </summary>
    public class SupplierLinkPresentation
    {
        public SupplierPart Source { get; set; }

        public int LocalAvailableQuantity { get; set; }

        public IList<PriceBreak> ConvertedPriceBreaks { get; set; }

        public string TargetCurrency { get; set; }

        public string Packaging { get; set; }

        public PriceBreak BestPriceBreak { get; set; }

        public decimal? BestOrderTotalPriceValue { get; set; }

        public decimal OrderUnitPrice { get; set; }

        public AttentionedValue LastUpdatedStatus { get; set; }

        public AttentionedValue StockStatus { get; set; }

        public AttentionedValue MinimalOrderQuantity { get; set; }

        public AttentionedValue Location { get; set; }

        public AttentionedValue BestOrderQuantityStatus { get; set; }

        public AttentionedValue BestOrderTotalPriceStatus { get; set; }

        public AttentionedValue UnitPriceStatus { get; set; }

        public SupplierLinkAttentionedValue OverallStatus { get; set; }
    }
}
