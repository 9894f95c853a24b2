/*
 * Drags the middle point only along the line from the centre through it, so the radius changes.
 * Both end points move radially by the same amount, and the centre stays fixed. When the drag
 * crosses through the centre, the angles turn by the angle between the old and new middle
 * directions.
 */
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc middle control point.</summary>
    public class MiddlePointEditStrategy : IControlPointEditStrategy
    {
        /// <summary>
        /// Radii below this are refused, so the arc never shrinks to a point.
        /// </summary>
        private const double MinimalRadius = 0.0001;

        public void EditPoint(IArcFigure arc, Point point)
        {
            // The cursor is projected onto the centre-to-middle line; this projected point becomes
            // the new middle point.
            Point pointToMiddle = point.NearestPointOnLine(arc.CenterPoint, arc.MiddlePoint);
            Vector centerToMiddle = arc.MiddlePoint - arc.CenterPoint;
            Vector middleToPoint = pointToMiddle - arc.CenterPoint;

            if (middleToPoint.Length < MinimalRadius)
            {
                return;
            }

            Vector extreme1Vector = arc.ExtremePoint1 - arc.CenterPoint;
            Vector extreme2Vector = arc.ExtremePoint2 - arc.CenterPoint;
            Vector shift = pointToMiddle - arc.MiddlePoint;
            // The radial shift of the middle is turned to each end's direction, so every point
            // moves the same distance outward or inward. Example: centre (0,0), middle (0,5),
            // cursor (3,8): the middle goes to (0,8) and each end moves 3 outward.
            Vector shiftTo1 = shift.RotateCounterClockwise(Vector.AngleBetween(centerToMiddle, extreme1Vector).ToRadians());
            Vector shiftTo2 = shift.RotateCounterClockwise(Vector.AngleBetween(centerToMiddle, extreme2Vector).ToRadians());
            arc.MiddlePoint += shift;
            arc.ExtremePoint1 += shiftTo1;
            arc.ExtremePoint2 += shiftTo2;

            arc.Radius = middleToPoint.Length;
                //not 100% exactly, but not as fatal as using '(point - ...).Length'
            double shiftAngle = Vector.AngleBetween(centerToMiddle, middleToPoint);
            arc.StartAngle += shiftAngle;
            arc.EndAngle += shiftAngle;
        }
    }
}
