/*
 * Picks how a price cell is shown from global presentation settings, not from the item itself.
 * When an order quantity is set it uses the best-price-and-quantity template, and otherwise the
 * default one.
 */
using System.Windows;
using System.Windows.Controls;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.SupplyChain.Views
{
    public class PriceInfoTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BestPriceAndQuantityTemplate { get; set; }

        public DataTemplate Default { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (PresentationOptions.Current.OrderQuantity.HasValue)
            {
                return BestPriceAndQuantityTemplate;
            }

            return Default;
        }
    }
}
