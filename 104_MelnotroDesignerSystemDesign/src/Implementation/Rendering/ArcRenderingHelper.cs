/*
 * Draws the circular arc from a start point through a middle point to an end point as open,
 * unfilled stream geometry stroked with a line style, or a whole circle when start and end
 * coincide. The math service tells which side of the chord a point lies on.
 */
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.Implementation.Rendering
{
    [Export(typeof(IArcRenderingHelper))]
    public class ArcRenderingHelper : IArcRenderingHelper
    {
        [Import]
        private IComponentCompositionService componentCompositionService;

        [Import]
        private IMathService mathService;

        public void DrawArc(DrawingContextWrapper context, LineStyle lineStyle, Point center, double radius, Point startPoint, Point middlePoint, Point endPoint)
        {
            var streamGeometry = StreamGeometryWrapper.Create(context, componentCompositionService);

            if (startPoint == endPoint)
            {
                streamGeometry.AddEllipse(center, new Size(radius, radius), false);
            }
            else
            {
                bool leftTurn = mathService.IsPointOnLeftSideOfLine(startPoint, endPoint, middlePoint);

                // When the center lies on the same side of the chord as the middle point, the arc
                // through the middle covers more than half the circle, so the large-arc flag is
                // set.
                bool largeArc = mathService.IsPointOnLeftSideOfLine(startPoint, endPoint, center) == leftTurn;

                // Swapping the ends of a left-turning arc lets every arc be drawn with the same
                // clockwise sweep.
                if (leftTurn)
                {
                    var tmp = startPoint;
                    startPoint = endPoint;
                    endPoint = tmp;
                }

                streamGeometry.BeginFigure(startPoint, false /* is filled */, false /* is closed */);

                streamGeometry.ArcTo(endPoint, radius, largeArc, SweepDirection.Clockwise, true);
            }

            streamGeometry.Draw(lineStyle, null);
        }
    }
}
