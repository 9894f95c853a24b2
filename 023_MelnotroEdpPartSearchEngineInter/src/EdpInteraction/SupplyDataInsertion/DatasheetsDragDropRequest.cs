/*
 * Datasheet export request extended with a drag-drop source for StartDragDrop.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    public class DatasheetsDragDropRequest : DatasheetsExportRequest, IDragDropRequest
    {
        public DragDropSourceContext Source { get; set; }
    }
}
