/*
 * Places the first end point of a new arc and collapses the second end and the middle onto it, so
 * the arc starts with zero span. When a centre was placed first, it also sets radius and start
 * angle from the vector from centre to that point.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc's first extreme control point.</summary>
    public class FirstExtremePointCreationStrategy : IControlPointEditStrategy
    {
        /// <summary>
        /// True for Arc creation, where the centre click came first; false for Arc3, where no
        /// centre exists yet.
        /// </summary>
        private readonly bool isCenterPointDefinedBefore;

        public FirstExtremePointCreationStrategy(bool isCenterPointDefinedBefore)
        {
            this.isCenterPointDefinedBefore = isCenterPointDefinedBefore;
        }

        public void EditPoint(IArcFigure arc, System.Windows.Point contentPoint)
        {
            arc.ExtremePoint1 = contentPoint;
            arc.ExtremePoint2 = arc.ExtremePoint1;
            arc.MiddlePoint = arc.ExtremePoint1;

            if (!isCenterPointDefinedBefore)
            {
                return;
            }
            // Example: centre (0,0), click (3,4) gives radius 5 and a start angle taken from
            // direction (3,4).
            System.Windows.Vector newVector = arc.ExtremePoint1 - arc.CenterPoint;
            arc.Radius = newVector.Length;
            arc.StartAngle = ArcGeometryHelper.GetArcAngle(newVector);
        }
    }
}
