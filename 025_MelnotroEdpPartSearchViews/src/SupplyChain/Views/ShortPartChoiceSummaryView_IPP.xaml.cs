/*
 * Code-behind for a compact part-choice summary control; it loads its XAML and exposes itself as
 * the view through View.
 */
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.SupplyChain.Views.Controls;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.Views
{
    public partial class ShortPartChoiceSummaryView_IPP : UserControl, ISupplyChainWpfView
    {
        public ShortPartChoiceSummaryView_IPP()
        {
            InitializeComponent();
        }

        public UserControl View => this;
    }
}
