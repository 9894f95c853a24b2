/*
 * Code-behind for the items grid. It binds the view model as DataContext, and once a sort ends
 * with nothing selected, it selects the first node.
 */
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace Plugins.FolderAspects.FolderBrowseItems.Wpf.Views {

    public partial class FolderBrowseItemsView : UserControl {

        public FolderBrowseItemsView(object viewModel) {
            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // the view model as soon as they are created.
            DataContext = viewModel;
            InitializeComponent();
        }

        private void TreeListView_OnEndSorting( object sender, RoutedEventArgs e ) {
            if(ItemsGrid.SelectedItem == null) {
                // On an empty grid this gives null, so the selection is only cleared.
                var item = ItemsView.Nodes.FirstOrDefault()?.Content;
                ItemsGrid.SelectedItems.Clear();
                if(item != null) {
                    ItemsGrid.SelectedItems.Add(item);
                }
                ItemsGrid.SelectedItem = item;                
            }            
        }
    }
}
