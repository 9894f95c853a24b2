/*
 * Keeps a live segment together with two snapshots. OldState is cloned at construction, and
 * SavedState holds the latest Save. Restore returns the segment to the last save, Rollback returns
 * it to the original, and IsChanged compares the two snapshots.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region
{
    public class SegmentState
    {
        public DrawingPolySegment Segment { get; }

        private DrawingPolySegment OldState { get; }

        private DrawingPolySegment SavedState { get; set; }

        public Point OldSegmentPoint => OldState.Point;

        public SegmentState(DrawingPolySegment segment)
        {
            Segment = segment;
            OldState = (DrawingPolySegment)segment.Clone();
            SavedState = OldState;
        }

        public void Save()
        {
            // SavedState shares its reference with OldState until the first Save. Cloning it first
            // stops CopyTo from overwriting the original snapshot.
            if (ReferenceEquals(OldState, SavedState))
            {
                SavedState = CloneOldSegment();
            }
            Segment.CopyTo(SavedState);
        }

        public bool IsChanged()
        {
            // Only saved edits count: changes made to the live segment but not yet saved are not
            // reported.
            return !OldState.Equals(SavedState);
        }

        public void Restore()
        {
            SavedState.CopyTo(Segment);
        }

        public void Rollback()
        {
            OldState.CopyTo(Segment);
        }

        public DrawingPolySegment CloneOldSegment()
        {
            return (DrawingPolySegment)OldState.Clone();
        }
    }
}
