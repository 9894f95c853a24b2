/*
 * Supply-data insertion: reports whether an export request is possible, exports it, or starts
 * drag-drop.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    public interface ISupplyDataInserter : IPartSearchService
    {
        void StartDragDrop(IDragDropRequest request);
        ExportOperationState IsExportPossible(ExportRequestBase request);
        bool Export(ExportRequestBase request);
    }
}
