using System.Windows.Controls;
using System.Windows.Data;

namespace Melnotro.SupplyChain.Views.Controls
{
    /// <summary>
    /// The part choices of a supply-chain view model (its PartChoices.Items), one row per part.
    /// </summary>
    public class PartList : ItemsControl
    {
        public PartList()
        {
            SetBinding(ItemsSourceProperty, new Binding("PartChoices.Items"));
        }
    }
}
