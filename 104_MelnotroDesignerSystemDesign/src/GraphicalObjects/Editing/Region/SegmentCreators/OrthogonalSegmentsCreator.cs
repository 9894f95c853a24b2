/*
 * Draws two axis-aligned lines from the region's last point to the cursor, meeting at a
 * right-angle corner.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    internal class OrthogonalSegmentsCreator : DoubleSegmentsCreatorBase
    {
        public OrthogonalSegmentsCreator(RegionDocumentItem target)
            : base(target)
        {
        }

        public override void EditSegments(Point point)
        {
            // A start of (0,0) and a cursor at (10,5) give a corner at (0,5), vertical leg first,
            // or at (10,0) when Inverted.
            FirstSegment.Point = Inverted
                                     ? new Point(point.X, StartPoint.Y)
                                     : new Point(StartPoint.X, point.Y);
            SecondSegment.Point = point;
        }
    }
}
