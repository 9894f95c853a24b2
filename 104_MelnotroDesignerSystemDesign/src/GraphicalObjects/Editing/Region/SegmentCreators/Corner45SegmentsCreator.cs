/*
 * Draws two lines from the region's last point to the cursor, one axis-aligned and one at 45
 * degrees. The corner comes from SegmentHelper.GetSegments45DegreeIntersectionPoint, and Inverted
 * decides which leg comes first.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    internal class Corner45SegmentsCreator : DoubleSegmentsCreatorBase
    {
        public Corner45SegmentsCreator(RegionDocumentItem target)
            :base(target)
        {

        }

        public override void EditSegments(Point point)
        {
            FirstSegment.Point = SegmentHelper.GetSegments45DegreeIntersectionPoint(StartPoint, point, Inverted);
            SecondSegment.Point = point;
        }
    }
}
