/*
 * Draws an axis-aligned corner path from the region's last point to the cursor, with the corner
 * rounded by an arc. The corner shares X with the start and Y with the cursor, or the reverse when
 * Inverted. The arc is fitted at that corner, and the following lines run to the arc's end and
 * then to the cursor.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    internal class OrthogonalArcSegmentsCreator : TripleSegmentsCreatorBase
    {
        public OrthogonalArcSegmentsCreator(RegionDocumentItem target)
            :base(target)
        {
        }

        public override void EditSegments(Point point)
        {
            var centerPoint = Inverted 
                    ? new Point(point.X, StartPoint.Y) 
                    : new Point(StartPoint.X, point.Y);

            Point endArcPoint;
            var radius = Max(ArcSegment.Radius, CustomArcRadius);
            SegmentHelper.EditAsCornerArc(ArcSegment, StartPoint, centerPoint, point, radius, out endArcPoint);
            SecondSegment.Point = endArcPoint;
            ThirdSegment.Point = point;
        }  
    }
}
