/*
 * Parameters export request plus a drag-drop source, serving export and drag-drop.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    public class ParametersDragDropRequest : ParametersExportRequest, IDragDropRequest
    {
        public DragDropSourceContext Source { get; set; }
    }
}
