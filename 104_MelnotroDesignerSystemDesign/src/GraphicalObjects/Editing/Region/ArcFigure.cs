/*
 * Stores a mutable arc: its two end points and a middle point, its center and radius, its start
 * and end angles, and whether the angle runs clockwise. Nothing is computed here, so the
 * properties stay consistent only if the caller sets them that way.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region
{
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

        /// <summary>
        /// Copies every property of the given arc into this one, so this arc ends up matching the
        /// other in all fields. A null arc throws a NullReferenceException.
        /// </summary>
        public void CopyFrom(IArcFigure arc)
        {
            ExtremePoint1 = arc.ExtremePoint1;
            ExtremePoint2 = arc.ExtremePoint2;
            MiddlePoint = arc.MiddlePoint;

            CenterPoint = arc.CenterPoint;
            Radius = arc.Radius;

            StartAngle = arc.StartAngle;
            EndAngle = arc.EndAngle;

            IsClockwiseAngle = arc.IsClockwiseAngle;
        }
    }
}
