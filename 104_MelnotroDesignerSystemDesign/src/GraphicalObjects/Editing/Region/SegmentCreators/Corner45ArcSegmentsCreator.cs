/*
 * Draws a path from the region's last point to the cursor made of an axis-aligned leg and a
 * 45-degree leg, with the corner between them rounded by an arc. Each EditSegments call recomputes
 * the corner and fits the arc into it. The line after the arc then moves to the arc's end, and the
 * last line moves to the cursor.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    internal class Corner45ArcSegmentsCreator : TripleSegmentsCreatorBase
    {
        public Corner45ArcSegmentsCreator(RegionDocumentItem target)
            :base(target)
        {

        }

        public override void EditSegments(Point point)
        {
            var centerPoint = SegmentHelper.GetSegments45DegreeIntersectionPoint(StartPoint, point, Inverted);

            ArcSegment.Kind = PolySegmentKind.Arc;
            Point endArcPoint;
            // Uses the larger of the arc's current radius and CustomArcRadius. EditAsCornerArc may
            // still shrink it to the shorter leg.
            var radius = Max(ArcSegment.Radius, CustomArcRadius);

            SegmentHelper.EditAsCornerArc(ArcSegment, StartPoint, centerPoint, point, radius,out endArcPoint);

            SecondSegment.Point = endArcPoint;
            ThirdSegment.Point = point;
        }
    }
}
