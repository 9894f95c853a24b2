/*
 * Carries the supply figures that SupplySummaryViewModel copies on load; a null status field there
 * is shown as a dash placeholder.
 */
using Melnotro.SupplyChain.Views;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto
{
    public class SupplySummaryDto
    {
        public AttentionedValue StockStatus { get; set; }
        public AttentionedValue UnitPriceStatus { get; set; }
        public decimal? UnitPrice { get; set; }
        public AttentionedValue MinimalOrderQuantity { get; set; }
    }
}
