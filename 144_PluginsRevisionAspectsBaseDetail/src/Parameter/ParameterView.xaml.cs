using System.Windows.Controls;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Parameter
{
    public partial class ParameterView : UserControl
    {
        public ParameterView(ParameterViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
