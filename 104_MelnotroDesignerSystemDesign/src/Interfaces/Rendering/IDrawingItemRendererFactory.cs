/*
 * Creates the renderer for one drawing item, given the page renderer that will host it.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    public interface IDrawingItemRendererFactory
    {
        IDrawingItemRenderer CreateRendererForDrawingItem ( DrawingDocumentItem item, IDrawingPageRenderer pageRenderer );
    }
}
