/*
 * Holds the outcome of a hit test: the renderer of the item that was found and the tag identifying
 * what was hit.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing
{
    public class HitTestResult
    {
        public HitTestResult(IDrawingItemRenderer renderer, object tag)
        {
            DrawingItemRenderer = renderer;
            Tag = tag;
        }

        public IDrawingItemRenderer DrawingItemRenderer { get; private set; }

        public object Tag { get; private set; }
    }
}
