/*
 * Records a change to one segment of a region so it can be applied and undone in place. Both
 * states are stored as separate copies and copied into the same target segment object, so
 * references to that segment stay valid. After each copy the region is told that its segments
 * changed.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    public class ChangeSegmentCommand : CommandBase
    {
        private readonly RegionDocumentItem region;
        private readonly DrawingPolySegment newState;
        private readonly DrawingPolySegment oldState;
        private readonly DrawingPolySegment targetSegment; 
        
        /// <summary>
        /// The new state comes from the segment itself and the old state from a clone of the
        /// snapshot's previous segment.
        /// </summary>
        public ChangeSegmentCommand(RegionDocumentItem region, SegmentState segmentState) 
               : this(region, segmentState.Segment, segmentState.CloneOldSegment())
        {
        }

        public ChangeSegmentCommand(
               RegionDocumentItem region,
               DrawingPolySegment changedSegment,
               DrawingPolySegment oldState)
        {
            this.region = region;
            targetSegment = changedSegment;
            // The new state is cloned now, so the segment must already hold its changed values
            // when the command is constructed.
            newState = (DrawingPolySegment) changedSegment.Clone();
            this.oldState = oldState;
        }

        public override void Execute()
        {
            newState.CopyTo(targetSegment);
            region.NotifySegmentsChanged();
        }

        public override void Rollback()
        {
            oldState.CopyTo(targetSegment);
            region.NotifySegmentsChanged();
        }
    }
}
