/*
 * Settable holder of a supplier-links drag source and its starting mouse event.
 */
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class SupplierLinksDragDropInfo : IDragDropInfo
    {
        public DragDropSourceBase Source { get; set; }

        public MouseButtonEventArgs EventArgs { get; set; }
    }
}
