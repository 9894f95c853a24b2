/*
 * Draws a reference border (a square, a circle or a triangle) inside a square region of side
 * regionSize. The region has startPoint as one corner and reaches toward +X and -Y. The square and
 * the circle use the drawing context directly. The triangle is built as a closed stream geometry,
 * which needs the imported composition service. None draws nothing, and any other unhandled style
 * throws.
 */
using System;
using System.ComponentModel.Composition;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using Point = System.Windows.Point;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics
{
    [Export(typeof(IBorderDrawingService))]
    class BorderDrawingService : IBorderDrawingService
    {
        [Import]
        private IComponentCompositionService componentCompositionService;

        public void DrawBorder(DrawingContextWrapper context, ReferenceBorderStyle borderStyle,
            Point startPoint, double regionSize, LineStyle lineStyle, FillStyle fillStyle)
        {
            if (borderStyle == ReferenceBorderStyle.None)
            {
                return;
            }

            switch (borderStyle)
            {
                case ReferenceBorderStyle.Square:
                    // The Rect spans the opposite corners startPoint and (X+size, Y-size); start
                    // (0,0) with size 10 gives a 10 by 10 box from y -10 to 0.
                    context.DrawRectangle(new System.Windows.Rect(startPoint, new System.Windows.Point(startPoint.X + regionSize, startPoint.Y - regionSize)), lineStyle, fillStyle);
                    break;
                case ReferenceBorderStyle.Circle:
                    // Corner radii of half the side turn the square into a circle of diameter
                    // regionSize.
                    context.DrawRoundedRectangle(new System.Windows.Rect(startPoint, new System.Windows.Point(startPoint.X + regionSize, startPoint.Y - regionSize)), new System.Windows.Size(regionSize / 2, regionSize / 2), lineStyle, fillStyle);
                    break;
                case ReferenceBorderStyle.Triangle:
                    // Apex at the middle of startPoint's row, base along Y - regionSize; with
                    // start (0,0) and size 10 the points are A(5,0), B(10,-10) and C(0,-10).
                    var trianglePointA = startPoint + new System.Windows.Vector(regionSize / 2, 0);
                    var trianglePointB = startPoint + new System.Windows.Vector(regionSize, -regionSize);
                    var trianglePointC = startPoint + new System.Windows.Vector(0, -regionSize);

                    var geometry = StreamGeometryWrapper.Create(context, componentCompositionService);

                    // The figure is closed, so the side from C back to A is drawn as well.
                    geometry.BeginFigure(trianglePointA, true, true);
                    geometry.LineTo(trianglePointB, true, true);
                    geometry.LineTo(trianglePointC, true, true);
                    geometry.Draw(lineStyle, fillStyle);
                    break;
                default:
                    // The style name is put in the message to show which value was not handled.
                    throw new Exception("Unknown border style: " + borderStyle);
            }
        }
    }
}
