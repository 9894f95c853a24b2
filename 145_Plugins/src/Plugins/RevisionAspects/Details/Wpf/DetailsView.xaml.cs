/*
 * Hosts the details view model in a WPF user control, setting it as the data context before the
 * XAML markup loads.
 */
using Plugins.RevisionAspects.Details.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace Plugins.RevisionAspects.Details.Wpf
{
    /// <summary>
    /// Interaction logic for DetailsView.xaml
    /// </summary>
    public partial class DetailsView : UserControl
    {
        public DetailsView(DetailsViewModel viewModel)
        {
            this.DataContext = viewModel;
            InitializeComponent();
        }
    }
}
