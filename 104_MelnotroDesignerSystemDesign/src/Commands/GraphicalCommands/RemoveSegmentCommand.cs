/*
 * Removes a segment from a region and undoes that by inserting it back after the segment that
 * preceded it. The preceding segment is looked up in the constructor from the target's current
 * index. So the command must be created while the target is still in the region.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class RemoveSegmentCommand : CommandBase
    {
        private readonly RegionDocumentItem region;
        private readonly DrawingPolySegment target;
        private readonly DrawingPolySegment previousSegment;

        public RemoveSegmentCommand(RegionDocumentItem region, DrawingPolySegment target)
        {
            this.region = region;
            this.target = target;
            previousSegment = region.GetPreviousSegmentForIndex(region.GetIndexBySegment(target));
        }

        public override void Execute()
        {
            region.RemoveSegment(target);
            region.NotifySegmentsChanged();
        }

        public override void Rollback()
        {
            region.InsertAfter(target, previousSegment);
            region.NotifySegmentsChanged();
        }
    }
}
