/*
 * Removes from a region the segment that comes before its last segment, found through the region's
 * own index lookups.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentRemover
{
    internal class SegmentRemover : ISegmentsRemover
    {
        private readonly RegionDocumentItem targetRegion;

        public SegmentRemover(RegionDocumentItem target)
        {
            this.targetRegion = target;
        }

        public void RemoveLastSegment()
        {
            // The last segment is mapped to its index, and the segment the region reports as
            // previous to that index is the one that gets removed.
            var previousSegment = targetRegion.GetPreviousSegmentForIndex(targetRegion.GetIndexBySegment(targetRegion.LastSegment));
            targetRegion.RemoveSegment(previousSegment);
        }
    }
}
