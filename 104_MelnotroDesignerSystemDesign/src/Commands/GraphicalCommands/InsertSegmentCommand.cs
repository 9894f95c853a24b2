/*
 * Inserts a segment into a region and undoes that by removing the same segment object. The segment
 * and the one it goes after are fixed at construction. The region is notified after each
 * structural change.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class InsertSegmentCommand : CommandBase
    {
        private readonly RegionDocumentItem region;
        private readonly DrawingPolySegment target;
        private readonly DrawingPolySegment insertAfter;
        
        public InsertSegmentCommand(RegionDocumentItem region, DrawingPolySegment target, DrawingPolySegment insertAfter)
        {
            this.region = region;
            this.target = target;
            this.insertAfter = insertAfter;
        }

        public override void Execute()
        {
            region.InsertAfter(target, insertAfter);
            region.NotifySegmentsChanged();
        }

        public override void Rollback()
        {
            region.RemoveSegment(target);
            region.NotifySegmentsChanged();
        }
    }
}
