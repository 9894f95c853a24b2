/*
 * Code-behind for the supply-chain control variant with the IPP suffix; it loads its XAML and
 * returns itself through View for the view interface.
 */
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.SupplyChain.Views.Controls;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.Views
{
    /// <summary>
    /// Interaction logic for SupplyChainView_IPP.xaml
    /// </summary>
    public partial class SupplyChainView_IPP : UserControl, ISupplyChainWpfView
    {
        public SupplyChainView_IPP()
        {
            InitializeComponent();
        }

        public UserControl View => this;
    }
}
