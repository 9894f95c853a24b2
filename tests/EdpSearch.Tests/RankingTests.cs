using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Services;
using Xunit;

namespace EdpSearch.Tests
{
    public class RankingTests
    {
        private static SupplierLinkPresentation Offer(string supplier, int breakQuantity, decimal price)
        {
            return new SupplierLinkPresentation
            {
                Source = new SupplierPart { SupplierName = supplier },
                BestPriceBreak = new PriceBreak { Quantity = breakQuantity, Price = price },
                BestOrderTotalPriceValue = breakQuantity * price,
                BestOrderTotalPriceStatus = new AttentionedValue("total", true)
            };
        }

        [Fact]
        public void BestPriceRanking_PricesABreakBelowTheOrderQuantityForTheWholeOrder()
        {
            // Ordering 100: 10 at 0.05 is 5.00 for the order, 100 at 0.03 is 3.00.
            var offers = new[] { Offer("A", 10, 0.05m), Offer("B", 100, 0.03m) };

            var ranked = offers.OrderBy(o => o, new BestPriceAndQuantityComparer(new PresentationOptions { OrderQuantity = 100 }));

            Assert.Equal(new[] { "B", "A" }, ranked.Select(o => o.Source.SupplierName));
        }
    }
}
