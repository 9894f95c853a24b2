using System.Windows.Controls;

namespace Melnotro.Edp.SupplyChain.MelreRen.Preferences.Views
{
    public partial class PartsProviderView : UserControl
    {
        public PartsProviderView()
        {
            InitializeComponent();
        }
    }
}
