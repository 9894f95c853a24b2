/*
 * Code-behind for the supply-chain control; the constructor loads its XAML, and View returns the
 * control itself for callers using the view interface.
 */
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.SupplyChain.Views.Controls;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.Views
{
    /// <summary>
    /// Interaction logic for SupplyChainView.xaml
    /// </summary>
    public partial class SupplyChainView : UserControl, ISupplyChainWpfView
    {
        public SupplyChainView()
        {
            InitializeComponent();
        }

        public UserControl View => this;
    }
}
