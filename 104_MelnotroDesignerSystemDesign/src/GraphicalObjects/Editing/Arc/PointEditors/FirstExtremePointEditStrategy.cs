/*
 * Drags the first end point along the arc's circle: centre and radius stay fixed, and only the
 * direction from the centre follows the cursor. The direction flag can flip when the new end
 * crosses past the old one, and the middle point is rebuilt from the two end directions.
 */
using System;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc's first extreme control point.</summary>
    public class FirstExtremePointEditStrategy : IControlPointEditStrategy
    {
        public void EditPoint(IArcFigure arc, Point point)
        {
            Vector newVector = point - arc.CenterPoint;
            // Direction of the first end point before the move; the other end's direction is in
            // oldVector.
            Vector opposite = arc.ExtremePoint1 - arc.CenterPoint;
            Vector oldVector = arc.ExtremePoint2 - arc.CenterPoint;

            var newArcRightAngle = ArcGeometryHelper.GetArcAngle(newVector);
            // When IsAngleBetween holds for the end angle, the old first point's angle and the new
            // angle, the sign of the turn from the old to the new first point sets the direction
            // flag.
            if (ArcGeometryHelper.IsAngleBetween((arc.EndAngle).ToRadians(), ArcGeometryHelper.GetArcAngle(opposite).ToRadians(), newArcRightAngle.ToRadians()))
            {
                arc.IsClockwiseAngle = Vector.AngleBetween(opposite, newVector) >= 0;
            }

            newVector.Normalize();
            oldVector.Normalize();

            Vector middlePointNormal = newVector;
            // If both ends point the same way, the middle point sits on them; otherwise the middle
            // point goes on the bisecting direction.
            if (!oldVector.Equals(newVector))
            {
                middlePointNormal = ArcGeometryHelper.GetMiddleNormal(newVector, oldVector);
                if (middlePointNormal.Equals(VectorExtensions.UndefinedVector))
                {
                    // When the helper returns no bisector, a perpendicular of the new direction is
                    // used, on the side given by the direction flag.
                    middlePointNormal = arc.IsClockwiseAngle ? newVector.OrthogonalRight() : newVector.OrthogonalLeft();
                }
                else if ((Vector.AngleBetween(oldVector, newVector) < 0) ^ !arc.IsClockwiseAngle)
                {
                    // The bisector is flipped when the turn sign and the direction flag show it
                    // points away from the drawn side.
                    middlePointNormal *= -1;
                }
            }

            arc.MiddlePoint = arc.CenterPoint + middlePointNormal * arc.Radius;
            // The cursor is projected onto the circle: centre (0,0), radius 5 and cursor (0,10)
            // give (0,5).
            arc.ExtremePoint1 = arc.CenterPoint + newVector * arc.Radius;
            arc.StartAngle = newArcRightAngle;
        }
    }
}
