using System.Windows.Controls;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Origin
{
    public partial class OriginView : UserControl
    {
        public OriginView(OriginViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
