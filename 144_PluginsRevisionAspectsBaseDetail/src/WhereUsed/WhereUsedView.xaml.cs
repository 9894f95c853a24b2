using System.Windows.Controls;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.WhereUsed
{
    public partial class WhereUsedView : UserControl
    {
        public WhereUsedView(WhereUsedViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
