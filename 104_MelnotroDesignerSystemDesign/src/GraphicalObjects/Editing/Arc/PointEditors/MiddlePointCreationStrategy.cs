/*
 * Sets the middle point of a new arc from the cursor's distance to the chord between the end
 * points. It then solves the circle through the middle point and both ends, and derives the angles
 * from the points.
 */
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc middle control point.</summary>
    public class MiddlePointCreationStrategy : IControlPointEditStrategy
    {
        public void EditPoint(IArcFigure arc, Point point)
        {
            // Vector from the cursor to its foot on the chord line; its length is the arc's bulge.
            Vector pointToMiddle = point.NearestPointOnLine(arc.ExtremePoint1, arc.ExtremePoint2) - point;

            double distanceToMiddle = pointToMiddle.Length;
            // A cursor on the chord line gives no bulge and no circle, so the arc is left as it
            // is.
            if (distanceToMiddle == 0)
            {
                return;
            }

            arc.MiddlePoint = VectorExtensions.GetMiddlePoint(arc.ExtremePoint1, arc.ExtremePoint2) - pointToMiddle;
            Vector middleToExtreme1 = arc.ExtremePoint1 - arc.MiddlePoint;
            double distanceTo1 = middleToExtreme1.Length;
            // R = d / (2 cos t), where d is the distance from the middle point to an end and t is
            // the angle between that vector and pointToMiddle. Example: ends (-4,0) and (4,0),
            // cursor (0,2): middle (0,2), d = sqrt 20, cos t about 0.447, R = 5.
            arc.Radius = distanceTo1 / (2 * (middleToExtreme1 * pointToMiddle / distanceTo1 / distanceToMiddle));
            // The centre lies from the middle point toward the chord; in the example it is (0,-3),
            // 5 from each end.
            arc.CenterPoint = arc.MiddlePoint + pointToMiddle * (arc.Radius / distanceToMiddle);
            ArcGeometryHelper.DetermineAnglesByArcPoints(arc);
        }
    }
}
