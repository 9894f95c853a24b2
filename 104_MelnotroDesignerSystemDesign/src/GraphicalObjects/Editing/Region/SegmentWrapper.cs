/*
 * Wraps a poly segment so it can be edited as a line or as an arc. For an arc it holds two
 * figures: oldArc, built from the segment when wrapped or when MakeArc runs, and arc, a working
 * copy that the edit methods change. Arc edits reach the segment only through UpdateTargetArc,
 * apart from SegmentPoint, which some methods set directly. For a line, arc is null, so the arc
 * getters and edit methods need a segment that is already an arc, or a MakeArc call first.
 * MakeLine drops both figures.
 */
using System;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region
{
    public class SegmentWrapper
    {
        private readonly IPolygonRenderingService polygonRenderingService;
        private ArcFigure arc;
        private IArcFigure oldArc;
        private DrawingPolySegment Target { get; }

        /// <summary>
        /// The strategies are static, so one instance of each serves every wrapper. The two
        /// extreme-point instances differ only by their constructor argument.
        /// </summary>
        private static readonly ExtremePointEditStrategy MoveStartPointStrategy = new ExtremePointEditStrategy(1);

        private static readonly ExtremePointEditStrategy MoveEndPointStrategy = new ExtremePointEditStrategy(2);

        private static readonly FirstExtremePointEditStrategy RotateStartPointStrategy = new FirstExtremePointEditStrategy();

        private static readonly SecondExtremePointEditStrategy RotateEndPointStrategy = new SecondExtremePointEditStrategy();

        private static readonly MiddlePointCreationStrategy MiddlePointCreationStrategy=  new MiddlePointCreationStrategy();

        /// <summary>
        /// Reads and writes the segment's own point without going through the arc figure. The
        /// start-side methods set it to ExtremePoint1, so for arcs it follows the arc start.
        /// </summary>
        public Point SegmentPoint
        {
            get { return Target.Point; }
            set { Target.Point = value; }
        }

        public bool IsArc => Target.Kind == PolySegmentKind.Arc;

        public bool IsLine => Target.Kind == PolySegmentKind.Line;

        public Point ArcStartPoint => arc.ExtremePoint1;

        public Point ArcEndPoint => arc.ExtremePoint2;

        public Point ArcCenter => arc.CenterPoint;

        public Point ArcMiddlePoint => arc.MiddlePoint;

        public double Radius => arc.Radius;

        public bool IsClockwise => arc.IsClockwiseAngle;
        public double ArcStartAngle => arc.StartAngle;
        public double ArcEndAngle => arc.EndAngle;

        /// <summary>
        /// Returns 0 when there is no arc figure. Otherwise it takes the normalized difference
        /// between end and start, inverted for clockwise arcs. For example, start 30 and end 120
        /// give 90, assuming normalizing leaves 90 as it is. A clockwise arc then returns 270, and
        /// any other arc returns -90.
        /// </summary>
        public double ArcFullAngle {
            get
            {
                if (arc == null)
                {
                    return 0;
                }

                var angle = arc.EndAngle - arc.StartAngle;
                angle = angle.NormalizeAngle();
                return arc.IsClockwiseAngle ? 360 - angle : -angle;
            }
        }

        /// <summary>
        /// Arc figures are built only when the segment is already an arc.
        /// </summary>
        public SegmentWrapper(DrawingPolySegment target, IPolygonRenderingService polygonRenderingService)
        {
            this.polygonRenderingService = polygonRenderingService;
            Target = target;
            if (IsArc)
            {
                InitAsArc();
            }
        }

        /// <summary>
        /// Both figures are made from the same data, but edits touch only arc. oldArc stays as the
        /// reference point for ChangeArcAngleFromStart and ChangeArcAngleFromEnd.
        /// </summary>
        private void InitAsArc()
        {
            oldArc = Target.ToArcFigure(polygonRenderingService);
            arc = new ArcFigure();
            arc.CopyFrom(oldArc);
        }

        /// <summary>
        /// The extreme points are set before the middle-point strategy runs, because that strategy
        /// bends the arc between them. The result is then written back to the segment.
        /// </summary>
        public void InitArcByMiddleAndExtremePoints(Point arcStartPoint, Point middlePoint, Point arcEndPoint)
        {
            arc.ExtremePoint1 = arcStartPoint;
            arc.ExtremePoint2 = arcEndPoint;

            EditArcSegmentByMiddlePoint(middlePoint);
            UpdateTargetArc();
        }

        public void InitArcByCenterAndExtremePoints(Point arcStartPoint, Point centerPoint, Point arcEndPoint)
        {
            arc.ExtremePoint1 = arcStartPoint;
            arc.ExtremePoint2 = arcEndPoint;

            // 1e-8 is the tolerance handed to the center-point edit.
            arc.EditArcSegmentByCenterPoint(centerPoint, 1e-8);
            UpdateTargetArc();
        }

        /// <summary>
        /// Sets the kind and every figure field directly, taking the radius as the distance from
        /// the middle point to the center. This needs an existing arc figure, and it does not write
        /// the result back to the segment.
        /// </summary>
        public void InitArcByAllArcPoints(Point startPoint, Point endPoint, Point arcCenterPoint, Point middlePoint)
        {
            Target.Kind = PolySegmentKind.Arc;

            arc.ExtremePoint1 = startPoint;
            arc.ExtremePoint2 = endPoint;
            arc.CenterPoint = arcCenterPoint;
            arc.MiddlePoint = middlePoint;
            arc.Radius = (middlePoint - arcCenterPoint).Length;
            arc.DetermineAnglesByArcPoints();
        }

        public void MakeArc()
        {
            // The kind is set first because InitAsArc converts the segment's current data into the
            // figures.
            Target.Kind = PolySegmentKind.Arc;
            InitAsArc();
        }

        public void MakeLine()
        {
            Target.Kind = PolySegmentKind.Line;
            arc = null;
            oldArc = null;
        }

        /// <summary>
        /// The new start angle is measured from oldArc, so repeated calls replace each other rather
        /// than add up. The sign is koefficient minus 1 for clockwise arcs and 1 minus koefficient
        /// otherwise. With a koefficient of 1 the start stays put; with 0.75 on a counterclockwise
        /// arc it moves by a quarter of the full angle. The point at the new angle becomes both the
        /// arc start and the segment point.
        /// </summary>
        public void ChangeArcAngleFromStart(double koefficient)
        {
            var sign = oldArc.IsClockwiseAngle ? koefficient - 1 : 1 - koefficient;
            var angle = oldArc.StartAngle + sign*oldArc.GetFullArcAngle();
            arc.StartAngle = angle;

            var point = arc.GetPointByAngle(angle);
            arc.ExtremePoint1 = point;
            SegmentPoint = arc.ExtremePoint1;
        }

        /// <summary>
        /// Mirrors ChangeArcAngleFromStart for the end angle with the sign reversed. It does not
        /// touch SegmentPoint.
        /// </summary>
        public void ChangeArcAngleFromEnd(double koefficient)
        {
            var sign = oldArc.IsClockwiseAngle ? 1 - koefficient : koefficient - 1;
            var angle = oldArc.EndAngle + sign*oldArc.GetFullArcAngle();
            arc.EndAngle = angle;

            var point = arc.GetPointByAngle(angle);
            arc.ExtremePoint2 = point;
        }

        public void EditArcSegmentByStartPoint(Point point, SegmentState originalState = null)
        {
            EditArcByExtremePoint(point, originalState, MoveStartPointStrategy);
        }

        public void EditArcSegmentByEndPoint(Point point, SegmentState originalState = null)
        {
            EditArcByExtremePoint(point, originalState, MoveEndPointStrategy);
        }

        private void EditArcByExtremePoint(Point point, SegmentState originalState,
            ExtremePointEditStrategy extremePointEditStrategy)
        {
            // If the working arc has collapsed to radius 0 and a snapshot is given, it is reloaded
            // from the original segment first, so the strategy has real geometry to bend.
            if (arc.Radius == 0 && originalState != null)
            {
                var cloneOldArc = originalState.CloneOldSegment().ToArcFigure(polygonRenderingService);
                arc.CopyFrom(cloneOldArc);
            }

            extremePointEditStrategy.EditPoint(arc, point);
        }

        public void EditArcSegmentByMiddlePoint(Point point)
        {
            MiddlePointCreationStrategy.EditPoint(arc, point);
        }

        /// <summary>
        /// Shapes the arc as a fillet in the corner between two legs. If the legs differ in length
        /// by more than 1e-8, the corner point is tuned, with the longer leg's end passed first.
        /// </summary>
        public void EditAsCornerArc(Point startPoint, Point cornerPoint, Point lastPoint)
        {
            var firstVertex = startPoint - cornerPoint;
            var secondVertex = lastPoint - cornerPoint;
            if (Math.Abs(firstVertex.Length - secondVertex.Length) > 1e-8)
            {
                cornerPoint = firstVertex.Length > secondVertex.Length
                    ? SegmentHelper.TuneCornerPoint(startPoint, lastPoint, firstVertex)
                    : SegmentHelper.TuneCornerPoint(lastPoint, startPoint, secondVertex);
            }

            firstVertex = startPoint - cornerPoint;
            secondVertex = lastPoint - cornerPoint;

            // Takes half the angle between the legs. For a 90 degree corner with 10-unit legs this
            // gives 45 degrees, and the radius is 10 × tan 45° = 10. SegmentHelper may adjust the
            // radius through ref within 0.0001, and the adjusted value is what gets stored.
            var cornerAngle = Math.Abs(Vector.AngleBetween(firstVertex, secondVertex)) / 2;
            var radius = (cornerPoint - startPoint).Length * Math.Tan(cornerAngle.ToRadians());
            SegmentHelper.EditAsCornerArc(arc, startPoint, cornerPoint, lastPoint, ref radius, 0.0001);
            arc.Radius = radius;
        }

        public void RotateEndPointTo(Point point)
        {
            // When the HasDistance check against the start point at 1e-8 fails, the arc collapses
            // onto its start: its end angle, end point and middle point all take the start values.
            // Otherwise the rotate strategy moves the end point.
            if (!point.HasDistance(ArcStartPoint, 1e-8))
            {
                arc.EndAngle = arc.StartAngle;
                arc.ExtremePoint2 = arc.ExtremePoint1;
                arc.MiddlePoint = arc.ExtremePoint2;
                arc.DetermineAnglesByArcPoints();
                return;
            }
            RotateEndPointStrategy.EditPoint(arc, point);
        }

        public void RotateStartPointTo(Point point)
        {
            // The same collapse, onto the end point, also moves SegmentPoint, because the segment
            // point follows the arc start.
            if (!point.HasDistance(ArcEndPoint, 1e-8))
            {
                arc.StartAngle = arc.EndAngle;
                arc.ExtremePoint1 = arc.ExtremePoint2;
                SegmentPoint = arc.ExtremePoint1;
                arc.MiddlePoint = arc.ExtremePoint1;
                arc.DetermineAnglesByArcPoints();
                return;
            }
            RotateStartPointStrategy.EditPoint(arc, point);
        }

        /// <summary>
        /// Until this is called, edits to the working arc are not visible on the segment.
        /// </summary>
        public void UpdateTargetArc()
        {
            SegmentHelper.UpdateByArcFigure(Target, arc);
        }
    }
}
