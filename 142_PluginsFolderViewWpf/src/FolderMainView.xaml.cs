/*
 * Creates its own view model, binds to it, and hands the model this control and the id.
 */
using Plugins.FolderView.Wpf;
using System.Windows.Controls;

namespace Plugins.FolderView.Wpf
{
    public partial class FolderMainView : UserControl
    {
        public FolderMainViewModel ViewModel { get; } = new FolderMainViewModel();

        public FolderMainView(string id)
        {
            // Set before InitializeComponent so bindings built while loading the XAML already see
            // the model.
            DataContext = ViewModel;

            InitializeComponent();

            ViewModel.ViewContent = this;
            ViewModel.Id = id;
        }

        public string Id { get => ViewModel.Id; }
    }
}
