/*
 * The base for tools that add two line segments after a region's current last point while the
 * cursor moves. BeginAddSegments records the start, builds both segments, lets the subclass place
 * them and then appends them to the region. After that, EditSegments runs on each cursor move.
 * Confirm keeps the segments and Cancel removes them, and both end in Clear, which drops the
 * references and resets Inverted.
 */
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    internal abstract class DoubleSegmentsCreatorBase : ISegmentsCreator, IInvertibleSegmentsCreator
    {
        protected readonly RegionDocumentItem TargetRegion;

        public bool Inverted { get; set; }
        
        protected Point StartPoint { get; set; }

        protected DrawingPolySegment FirstSegment { get; set; }

        protected DrawingPolySegment SecondSegment { get; set; }

        protected DoubleSegmentsCreatorBase(RegionDocumentItem target)
        {
            TargetRegion = target;
        }

        public void BeginAddSegments(Point point)
        {
            // This is read before the new segments are added, so it is the point the path
            // continues from. The region must already have a last segment.
            StartPoint = TargetRegion.LastSegment.Point;

            CreateFirstSegment(point);
            CreateSecondSegment(point);
            // Runs before AddSegment, so the region receives the segments already in place.
            EditSegments(point);

            TargetRegion.AddSegment(FirstSegment);
            TargetRegion.AddSegment(SecondSegment);
        }

        protected virtual void CreateFirstSegment(Point point)
        {
            FirstSegment = new DrawingPolySegment { Kind = PolySegmentKind.Line, Point = point };
        }

        protected virtual void CreateSecondSegment(Point point)
        {
            SecondSegment = new DrawingPolySegment { Kind = PolySegmentKind.Line, Point = point };
        }

        public abstract void EditSegments(Point point);

        public void Confirm()
        {
            Clear();
        }

        public void Cancel()
        {
            // Only valid between BeginAddSegments and Confirm, because Clear sets these references
            // to null.
            TargetRegion.RemoveSegment(FirstSegment);
            TargetRegion.RemoveSegment(SecondSegment);

            Clear();
        }

        private void Clear()
        {
            Inverted = false;
            FirstSegment = null;
            SecondSegment = null;
        }

        public void Invert()
        {
            Inverted = !Inverted;
        }
    }
}
