/*
 * The base for corner tools that add an arc and two lines after a region's last point.
 * BeginAddSegments records the start and creates the arc with a default radius of 25, copying that
 * into CustomArcRadius. It then lets the subclass place all three segments and appends them in the
 * order arc, second, third, after which EditSegments runs on each cursor move. Cancel removes them
 * in reverse order. Confirm and Cancel both clear the references and Inverted; CustomArcRadius is
 * only reset by the next BeginAddSegments.
 */
using System;
using System.Windows;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators
{
    internal abstract class TripleSegmentsCreatorBase : ISegmentsCreator, IInvertibleSegmentsCreator
    {
        protected readonly RegionDocumentItem TargetRegion;

        /// <summary>
        /// Subclasses take the larger of this value and the arc's current radius, so only a value
        /// above that radius changes the result.
        /// </summary>
        public double CustomArcRadius { get; set; }
        
        public bool Inverted { get; set; }
        
    
        protected Point StartPoint { get; set; }

        protected DrawingPolySegment SecondSegment { get; set; }

        protected DrawingPolySegment ThirdSegment { get; set; }

        protected DrawingPolySegment ArcSegment { get; set; }

        protected TripleSegmentsCreatorBase(RegionDocumentItem target)
        {
            TargetRegion = target;
        }

        public void BeginAddSegments(Point point)
        {
            // The region must already have a last segment, and its point is where the corner path
            // starts.
            StartPoint = TargetRegion.LastSegment.Point;

            CreateArcSegment(point);
            CreateSecondSegment(point);
            CreateThirdSegment(point);
            
            EditSegments(point);

            TargetRegion.AddSegment(ArcSegment);
            TargetRegion.AddSegment(SecondSegment);
            TargetRegion.AddSegment(ThirdSegment);
        }

        public void Invert()
        {
            Inverted = !Inverted;
        }

        protected virtual void CreateArcSegment(Point point)
        {
            ArcSegment = new DrawingPolySegment { Kind = PolySegmentKind.Arc ,Radius = 25};
            CustomArcRadius = ArcSegment.Radius;
        }

        protected virtual void CreateSecondSegment(Point point)
        {
            SecondSegment = new DrawingPolySegment { Kind = PolySegmentKind.Line, Point = point };
        }

        protected virtual void CreateThirdSegment(Point point)
        {
            ThirdSegment = new DrawingPolySegment { Kind = PolySegmentKind.Line, Point = point };
        }

        public abstract void EditSegments(Point point);

        public void Confirm()
        {
            Clear();
        }

        public void Cancel()
        {
            TargetRegion.RemoveSegment(ThirdSegment);
            TargetRegion.RemoveSegment(SecondSegment);
            TargetRegion.RemoveSegment(ArcSegment);

            Clear();
        }

        private void Clear()
        {
            Inverted = false;
            ArcSegment = null;
            SecondSegment = null;
            ThirdSegment = null;
        }

        /// <summary>
        /// Largest of first and all the rest, used to pick the arc radius.
        /// </summary>
        protected double Max(double first, params double[] arr)
        {
            var result = first;
            foreach (var arg in arr)
            {
                result = Math.Max(result, arg);
            }
            return result;
        }
    }
}
