using System.Windows.Controls;

namespace ComponentSync.Server.Views
{
    /// <summary>
    /// The synchronization configuration editor: destination, data sources and the preview of the
    /// components they give. Its DataContext is the document's MainViewModel.
    /// </summary>
    public partial class MainView : UserControl
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
