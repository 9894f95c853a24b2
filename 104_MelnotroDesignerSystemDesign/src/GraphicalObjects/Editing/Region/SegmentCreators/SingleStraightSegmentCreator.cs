/*
 * Adds one line segment to a region at the clicked point and moves it with the cursor. Confirm
 * keeps it and Cancel removes it. Unlike the two- and three-segment creators, it does not read the
 * region's last point and has no Inverted setting.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    public class SingleStraightSegmentCreator : ISegmentsCreator
    {
        private readonly RegionDocumentItem targetRegion;

        private DrawingPolySegment targetSegment;

        public SingleStraightSegmentCreator(RegionDocumentItem target)
        {
            targetRegion = target;
        }

        public void BeginAddSegments(Point point)
        {
            targetSegment = new DrawingPolySegment { Kind = PolySegmentKind.Line, Point = point };

            targetRegion.AddSegment(targetSegment);
        }

        public void EditSegments(Point point)
        {
            // Only valid after BeginAddSegments and before Confirm or Cancel, because Clear sets
            // the segment to null.
            targetSegment.Point = point;
        }

        public void Confirm()
        {
            Clear();
        }

        public void Cancel()
        {
            targetRegion.RemoveSegment(targetSegment);
            Clear();
        }

        private void Clear()
        {
            targetSegment = null;
        }
    }
}
