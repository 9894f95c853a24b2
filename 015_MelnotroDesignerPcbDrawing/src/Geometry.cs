using System;
using System.Windows;
using Melnotro.Designer.PcbDrawing.Contracts;
using Melnotro.Designer.PcbDrawing.Native.Primitive;

namespace Melnotro.Designer.PcbDrawing.Implementation.Editing.Items
{
    /// <summary>An arc given by centre, radius, angles (degrees) and its two end points and middle point.</summary>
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

    public class ArcFigure : IArcFigure
    {
        public Point ExtremePoint1 { get; set; }
        public Point ExtremePoint2 { get; set; }
        public Point MiddlePoint { get; set; }
        public Point CenterPoint { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public bool IsClockwiseAngle { get; set; }
    }

    public static class ArcGeometryHelper
    {
        /// <summary>Angle of a vector in degrees, 0..360, counter-clockwise from the X axis.</summary>
        public static double GetArcAngle(Vector v)
        {
            double angle = Math.Atan2(v.Y, v.X) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>Sets the angles from the end points; the arc runs clockwise when the middle point is not within the counter-clockwise sweep.</summary>
        public static void DetermineAnglesByArcPoints(this IArcFigure arc)
        {
            arc.StartAngle = GetArcAngle(arc.ExtremePoint1 - arc.CenterPoint);
            arc.EndAngle = GetArcAngle(arc.ExtremePoint2 - arc.CenterPoint);
            double mid = GetArcAngle(arc.MiddlePoint - arc.CenterPoint);
            double sweep = (arc.EndAngle - arc.StartAngle + 360) % 360;
            double toMid = (mid - arc.StartAngle + 360) % 360;
            arc.IsClockwiseAngle = toMid > sweep;
        }
    }
}

namespace Melnotro.Designer.PcbDrawing.Implementation.Editing.Items.Geometry.Region
{
    using Melnotro.Designer.PcbDrawing.Implementation.Editing.Items;

    /// <summary>Edits a region segment through an arc figure and writes the arc back into the segment.</summary>
    public class SegmentWrapper
    {
        private readonly DrawingPolySegment segment;
        private readonly ArcFigure arc = new ArcFigure();

        public SegmentWrapper(DrawingPolySegment segment)
        {
            this.segment = segment;
        }

        public void InitArcByAllArcPoints(Point extremePoint1, Point extremePoint2, Point centerPoint, Point middlePoint)
        {
            arc.ExtremePoint1 = extremePoint1;
            arc.ExtremePoint2 = extremePoint2;
            arc.CenterPoint = centerPoint;
            arc.MiddlePoint = middlePoint;
            arc.Radius = (extremePoint1 - centerPoint).Length;
            arc.DetermineAnglesByArcPoints();
        }

        public void UpdateTargetArc()
        {
            segment.Kind = PolySegmentKind.Arc;
            segment.Center = arc.CenterPoint;
            segment.Radius = arc.Radius;
            segment.StartAngle = arc.StartAngle;
            segment.EndAngle = arc.EndAngle;
            segment.IsClockwise = arc.IsClockwiseAngle;
        }
    }
}
