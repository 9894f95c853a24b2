/*
 * Highlights a set of snap primitives on a page within the given document editing context.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public interface ISnapHighlightingService
    {
        void HighlightSnaps(IDrawingDocumentEditing editing, DrawingDocumentPage page, IEnumerable<DrawingSnapPrimitive> snaps);
    }
}
