/*
 * Supplier links export request plus a drag-drop source, serving export and drag-drop.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    public class SupplierLinksDragDropRequest : SupplierLinksExportRequest, IDragDropRequest
    {
        public DragDropSourceContext Source { get; set; }
    }
}
