/*
 * A layer drawing that differs from the base only by its orange fill.
 */
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    internal class TLInternalPlaneLayerDrawing : TLLayerDrawing
    {
        public TLInternalPlaneLayerDrawing()
        {
            FillColor = Colors.Orange;
        }
    }
}
