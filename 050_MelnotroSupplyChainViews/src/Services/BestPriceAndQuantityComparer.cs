/*
 * Sorts supplier link presentations for display. Each item first gets a weight from whether it has
 * a best price break and from the attention level of its best order total, and lower weights sort
 * first. Items of equal weight are then ordered by order total price, adjusted by the order
 * quantity taken from the PresentationOptions given to the constructor.
 */
using System.Collections.Generic;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.SupplyChain.Views.Services
{
    public class BestPriceAndQuantityComparer : IComparer<SupplierLinkPresentation>
    {
        private readonly PresentationOptions options;

        public BestPriceAndQuantityComparer(PresentationOptions options)
        {
            this.options = options;
        }

        /// <summary>
        /// Items without a best price break get int.MaxValue, so they sort after all others. Levels
        /// other than Good, Neutral and Attention fall through to 3, which places them between
        /// Neutral and Attention.
        /// </summary>
        private int GetWeight(SupplierLinkPresentation item)
        {
            if (item.BestPriceBreak == null)
            {
                return int.MaxValue;
            }

            if (item.BestOrderTotalPriceStatus.AttentionLevel == AttentionLevel.Good)
            {
                return 1;
            }

            if (item.BestOrderTotalPriceStatus.AttentionLevel == AttentionLevel.Neutral)
            {
                return 2;
            }

            if (item.BestOrderTotalPriceStatus.AttentionLevel == AttentionLevel.Attention)
            {
                return 4;
            }

            return 3;
        }

        public int Compare(SupplierLinkPresentation x, SupplierLinkPresentation y)
        {
            var xWeight = GetWeight(x);
            var yWeight = GetWeight(y);
            if (xWeight != yWeight)
            {
                return xWeight.CompareTo(yWeight);
            }

            return CompareByPrice(x, y);
        }

        private int CompareByPrice(SupplierLinkPresentation x, SupplierLinkPresentation y)
        {
            var xValue = x.BestOrderTotalPriceValue;
            var yValue = y.BestOrderTotalPriceValue;
            // Raw totals are compared before any adjustment, so equal totals, or two missing ones,
            // tie even if the price breaks behind them differ.
            if (xValue.Equals(yValue))
            {
                return 0;
            }
            if (xValue.HasValue && yValue.HasValue)
            {
                // When the best break starts below the order quantity, the total becomes unit
                // price times order quantity. With order quantity 100 and a break of 10 pcs at
                // 0.5, the value compared is 50.
                if (x.BestPriceBreak?.Quantity < options.OrderQuantity)
                {
                    var xx = x.BestPriceBreak.Price * options.OrderQuantity;
                    xValue = xx;
                }
                if (y.BestPriceBreak?.Quantity < options.OrderQuantity)
                {
                    var yy = y.BestPriceBreak.Price * options.OrderQuantity;
                    yValue = yy;
                }

                return xValue.Value.CompareTo(yValue);
            }
            // When only one total is present, that item sorts first.
            return xValue.HasValue ? -1 : 1;
        }
    }
}
