/*
 * Draws an arc into a drawing context wrapper with a line style. The arc is given by its center,
 * its radius, and its start, middle and end points.
 */
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.Implementation.Rendering
{
    public interface IArcRenderingHelper
    {
        void DrawArc(
            DrawingContextWrapper context, 
            LineStyle lineStyle, 
            Point center, 
            double radius,
            Point startPoint,
            Point middlePoint,
            Point endPoint);
    }
}
