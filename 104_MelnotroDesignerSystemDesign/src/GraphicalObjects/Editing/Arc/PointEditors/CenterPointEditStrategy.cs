/*
 * Moves the whole arc: every control point shifts by the same vector, so radius and angles are
 * unchanged.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for arc center point.</summary>
    public class CenterPointEditStrategy : IControlPointEditStrategy
    {
        public void EditPoint(IArcFigure arc, Point point)
        {
            // Example: centre (0,0) moved to (3,4) shifts the middle and both end points by (3,4)
            // as well.
            Vector delta = point - arc.CenterPoint;
            arc.CenterPoint += delta;
            arc.MiddlePoint += delta;
            arc.ExtremePoint1 += delta;
            arc.ExtremePoint2 += delta;
        }
    }
}
