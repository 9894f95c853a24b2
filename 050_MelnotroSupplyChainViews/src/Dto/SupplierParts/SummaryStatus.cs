using System.Linq;

namespace Melnotro.SupplyChain.Views.Dto.SupplierParts
{
    /// <summary>
    /// Stock and price of a manufacturer part over all its supplier offers: the best offer's unit
    /// price and minimum order, and the stock of all offers together.
    /// </summary>
    public class SummaryStatus
    {
        public int TotalAvailableQuantity { get; private set; }

        public AttentionedValue TotalAvailableQuantityStatus { get; private set; }

        public MoneyValue? UnitPrice { get; private set; }

        public AttentionedValue UnitPriceStatus { get; private set; }

        public AttentionedValue MinimalOrderQuantityStatus { get; private set; }

        public static SummaryStatus CreateEmpty()
        {
            return new SummaryStatus
            {
                TotalAvailableQuantityStatus = new AttentionedValue("-", AttentionLevel.Critical, "No stock"),
                UnitPriceStatus = new AttentionedValue("-", AttentionLevel.Critical, "No price"),
                MinimalOrderQuantityStatus = new AttentionedValue("-")
            };
        }

        public static SummaryStatus CreateFromSupplierLink(SupplierLinkPresentation bestItem, PresentationOptions options, int totalQuantity)
        {
            var level = totalQuantity <= 0
                ? AttentionLevel.Critical
                : options?.OrderQuantity != null && totalQuantity < options.OrderQuantity.Value ? AttentionLevel.Attention : AttentionLevel.Good;
            var hasPrice = bestItem.ConvertedPriceBreaks != null && bestItem.ConvertedPriceBreaks.Any();
            return new SummaryStatus
            {
                TotalAvailableQuantity = totalQuantity,
                TotalAvailableQuantityStatus = new AttentionedValue(totalQuantity.FormatQuantityK(), level, $"Stock {totalQuantity.FormatQuantity()}"),
                UnitPrice = hasPrice ? new MoneyValue(bestItem.OrderUnitPrice, bestItem.TargetCurrency) : null,
                UnitPriceStatus = bestItem.UnitPriceStatus,
                MinimalOrderQuantityStatus = bestItem.MinimalOrderQuantity
            };
        }
    }
}
