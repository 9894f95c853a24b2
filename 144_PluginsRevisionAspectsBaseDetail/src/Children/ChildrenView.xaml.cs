using System.Windows.Controls;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Children
{
    public partial class ChildrenView : UserControl
    {
        public ChildrenView(ChildrenViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
