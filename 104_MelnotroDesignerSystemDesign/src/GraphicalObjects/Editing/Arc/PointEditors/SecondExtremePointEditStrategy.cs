/*
 * Drags the second end point along the arc's circle: centre and radius stay fixed, and the
 * direction follows the cursor. This mirrors the first-end strategy, with the turn signs reversed.
 * The direction flag can change when the new end crosses the old one, and the middle point is
 * rebuilt from the two end directions.
 */
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc's second extreme control point.</summary>
    public class SecondExtremePointEditStrategy : IControlPointEditStrategy
    {
        public void EditPoint(IArcFigure arc, Point point)
        {
            Vector newVector = point - arc.CenterPoint;
            Vector opposite = arc.ExtremePoint2 - arc.CenterPoint;
            Vector oldVector = arc.ExtremePoint1 - arc.CenterPoint;

            var newArcAngle = ArcGeometryHelper.GetArcAngle(newVector);
            // The first argument is the end angle minus the total arc angle. When IsAngleBetween
            // holds, a negative turn from the old to the new second point marks the arc clockwise.
            if (ArcGeometryHelper.IsAngleBetween((arc.EndAngle - arc.ArcTotalAngle).ToRadians(), newArcAngle.ToRadians(), ArcGeometryHelper.GetArcAngle(opposite).ToRadians()))
            {
                arc.IsClockwiseAngle = Vector.AngleBetween(opposite, newVector) < 0;
            }

            newVector.Normalize();
            oldVector.Normalize();

            Vector middlePointNormal = newVector;
            // If the ends share a direction, the middle point sits on them; otherwise it goes on
            // their bisector.
            if (!oldVector.Equals(newVector))
            {
                middlePointNormal = ArcGeometryHelper.GetMiddleNormal(newVector, oldVector);
                if (middlePointNormal.Equals(VectorExtensions.UndefinedVector))
                {
                    // A perpendicular on the direction flag's side is used when the helper returns
                    // no bisector.
                    middlePointNormal = arc.IsClockwiseAngle ? newVector.OrthogonalRight() : newVector.OrthogonalLeft();
                }
                else if ((Vector.AngleBetween(oldVector, newVector) > 0) ^ !arc.IsClockwiseAngle)
                {
                    // The flip test uses a positive turn here, because the moving end is the other
                    // end of the arc.
                    middlePointNormal *= -1;
                }
            }

            arc.MiddlePoint = arc.CenterPoint + middlePointNormal * arc.Radius;
            // The cursor direction is scaled to the fixed radius, so the end point stays on the
            // circle.
            arc.ExtremePoint2 = arc.CenterPoint + newVector * arc.Radius;
        }
    }
}
