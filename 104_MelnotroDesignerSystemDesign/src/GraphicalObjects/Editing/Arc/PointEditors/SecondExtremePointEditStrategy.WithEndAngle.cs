/*
 * Moves an arc's second extreme point in the direction of the dragged point, keeping the centre
 * and radius. It updates the end angle and, in one case, the turning direction. It also recomputes
 * the middle point so that it lies on the bisector between the first extreme point and the new
 * second one, on the side of the arc's direction.
 */
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using VectorExtensions = Melnotro.Designer.SdDrawing.Implementation.Extensions.VectorExtensions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    public class SecondExtremePointEditStrategy : IControlPointEditStrategy
    {
        public void EditPoint(IArcFigure arc, Point point)
        {
            var newSecondVector = point - arc.CenterPoint;

            var oldSecondVectorAngle = (arc.ExtremePoint2 - arc.CenterPoint);
            var oldFirstVectorAngle = (arc.ExtremePoint1 - arc.CenterPoint);

            var newSecondAngle = newSecondVector.GetArcAngle();
            var oldSecondAngle = oldSecondVectorAngle.GetArcAngle();
            // When the helper reports the new angle as lying between the start angle and the old
            // end angle, the direction is taken from the sign of the signed degree angle from the
            // old second vector to the new one.
            if (ArcGeometryHelper.IsAngleBetween(arc.StartAngle.ToRadians(), oldSecondAngle.ToRadians(), newSecondAngle.ToRadians()))
            {
                arc.IsClockwiseAngle = Vector.AngleBetween(oldSecondVectorAngle, newSecondVector) < 0;
            }

            // Normalized after the angle checks. Vector.Normalize changes the struct in place, so
            // later code uses unit vectors.
            newSecondVector.Normalize();
            oldFirstVectorAngle.Normalize();
            
            var middleNormal = newSecondVector;
            // If both directions coincide, the middle normal stays equal to the new second
            // direction.
            if (!oldFirstVectorAngle.Equals(newSecondVector))
            {
                middleNormal = newSecondVector.GetMiddleNormal(oldFirstVectorAngle);
                // For an undefined bisector, a perpendicular is chosen by the arc's direction.
                if (middleNormal.Equals(VectorExtensions.UndefinedVector))
                {
                    middleNormal = arc.IsClockwiseAngle ? newSecondVector.OrthogonalLeft() : newSecondVector.OrthogonalRight();
                }
                else
                if (Vector.AngleBetween(oldFirstVectorAngle, newSecondVector) > 0 ^ !arc.IsClockwiseAngle)
                {                    
                    middleNormal *= -1;
                }
            }

            var middlePoint = arc.CenterPoint + middleNormal * arc.Radius;
            
            arc.MiddlePoint = middlePoint;
            // The extreme point is placed on the circle at the radius, so a drag point off the
            // circle is projected onto it.
            arc.ExtremePoint2 = arc.CenterPoint + newSecondVector * arc.Radius;
            arc.EndAngle = newSecondAngle;
        }
    }
}
