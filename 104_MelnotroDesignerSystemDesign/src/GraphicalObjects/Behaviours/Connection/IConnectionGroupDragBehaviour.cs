/*
 * Contract for dragging a set of document items inside an items host, ending the drag, validating
 * or invalidating it, reporting errors, and committing or cancelling the edit.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public interface IConnectionGroupDragBehaviour
    {
        void BeginDragItems(ItemsHostDrawingDocumentItem host, IEnumerable<DrawingDocumentItem> items);
        void EndDrag();
        bool HasErrors { get; }
        void EndEdit(bool cancel);
        void Invalidate();
        void ValidateItems();
    }
}
