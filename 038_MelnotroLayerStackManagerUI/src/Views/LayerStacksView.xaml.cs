using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.Views
{
    /// <summary>
    /// Interaction logic for LayerStacksView.xaml
    /// </summary>
    public partial class LayerStacksView : DIView
    {
        /// <summary>
        /// Only loads the XAML; this view adds no handlers of its own.
        /// </summary>
        public LayerStacksView()
        {
            InitializeComponent();
        }
    }
}
