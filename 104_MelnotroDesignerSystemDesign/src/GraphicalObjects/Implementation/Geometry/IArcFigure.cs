/*
 * Arc geometry as settable properties: two extreme points, a middle point, a center, a radius,
 * start and end angles, and a clockwise flag.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    using System.Windows;

    public interface IArcFigure
    {
        Point ExtremePoint1 { get; set; }

        Point ExtremePoint2 { get; set; }

        Point MiddlePoint { get; set; }

        Point CenterPoint { get; set; }

        double Radius { get; set; }

        double StartAngle { get; set; }

        double EndAngle { get; set; }

        bool IsClockwiseAngle { get; set; }
    }
}
