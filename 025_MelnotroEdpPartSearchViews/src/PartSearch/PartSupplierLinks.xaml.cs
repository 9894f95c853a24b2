/*
 * Code-behind for the supplier links shown in a found-part row's detail area. A click selects the
 * enclosing master row through the model's Parent. The context menu appears only when exporting is
 * both allowed and currently enabled.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Views.Common;
using DevExpress.Xpf.Editors;
using Melnotro.Edp.PartSearch.Common;

namespace Melnotro.Edp.PartSearch.Views.PartSearch
{
    public partial class PartSupplierLinks : UserControl
    {
        public PartSupplierLinks()
        {
            InitializeComponent();
        }
        
        public PartSupplierLinksViewModel Model => DataContext as PartSupplierLinksViewModel;

        private void SupplyChainItem_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).BubbleUpMouseDown(e, this);
        }

        private void SupplyChainItem_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up to the enclosing DetailContentControl to read its master row handle. If
            // there is no such control or it has no row data, the click selects nothing.
            var masterRowIndex = ((UIElement)sender).FindVisualParent<DetailContentControl>()?.MasterRowData?.RowHandle?.Value;
            if (!masterRowIndex.HasValue) return;

            Model?.Parent.SelectRow(masterRowIndex.Value);
        }
        
        private void SupplyChainItem_OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // With no model, or with export not allowed, marking the event handled suppresses the
            // menu.
            if ((Model == null) || (!Model.ExportAllowed))
            {
                e.Handled = true;
                return;
            }

            // The export state is refreshed before it is checked. A missing ExportOperation counts
            // as disabled and also suppresses the menu.
            Model.ExportOperation?.RefreshState();
            if (!(Model.ExportOperation?.Enabled ?? false))
            {
                e.Handled = true;
                return;
            }

            Model.ExportWithParametersOperation?.RefreshState();
            Model.ExportItemToLibOperation?.RefreshState();
        }
    }
}
