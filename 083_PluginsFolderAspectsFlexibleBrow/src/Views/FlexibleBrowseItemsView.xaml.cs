using System.Windows.Controls;

namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Views {

    /// <summary>The folder's items grid, bound to <see cref="FolderFlexibleBrowseItemsViewModel"/>.</summary>
    public partial class FlexibleBrowseItemsView : UserControl {

        internal FlexibleBrowseItemsView(FolderFlexibleBrowseItemsViewModel viewModel) {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
