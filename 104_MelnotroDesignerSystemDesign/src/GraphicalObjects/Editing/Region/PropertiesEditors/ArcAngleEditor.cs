/*
 * Turns a straight or arc segment of a region into an arc with a given sweep in degrees. For a
 * line, the segment's own point and the second segment's point become the arc ends; an existing
 * arc keeps its current ends. States of both segments are captured at construction, so Cancel can
 * roll them back and GetChangedCommands can turn the edit into region commands. EditAngle can be
 * called repeatedly. Each call works through a target wrapper that is created lazily and dropped
 * on Cancel.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.PropertiesEditors
{
    using System;
    using System.Windows;

    using Melnotro.Designer.SdDrawing.Implementation.Extensions;
    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
    using Melnotro.Infrastructure.Commands.Interfaces;

    public class ArcAngleEditor : IArcAngleEditor
    {
        private readonly IPolygonRenderingService polygonRenderingService;

        /// <summary>
        /// Captured when the editor is built. Cancel rolls both back, and GetChangedCommands wraps
        /// each in a ChangeSegmentCommand.
        /// </summary>
        private readonly SegmentState targetSegmentState;
        private readonly SegmentState secondSegmentState;

        private readonly SegmentWrapper secondSegmentWrapper;

        /// <summary>
        /// Created on the first EditAngle and set to null by Cancel, so the next edit builds a
        /// fresh wrapper around the restored segment.
        /// </summary>
        private SegmentWrapper targetSegmentWrapper;

        public ArcAngleEditor(DrawingPolySegment targetSegment, DrawingPolySegment secondSegment, IPolygonRenderingService polygonRenderingService)
        {
            this.polygonRenderingService = polygonRenderingService;

            this.targetSegmentState = new SegmentState(targetSegment);
            this.secondSegmentWrapper = new SegmentWrapper(secondSegment, polygonRenderingService);
            this.secondSegmentState = new SegmentState(secondSegment);
        }

        public void EditAngle(double angle)
        {
            var segment = this.targetSegmentState.Segment;

            // The C# remainder keeps the sign, so 370 becomes 10 and -450 becomes -90. A full 360
            // becomes 0, which turns the segment back into a line.
            angle %= 360;

            if (this.targetSegmentWrapper == null)
            {
                this.targetSegmentWrapper = new SegmentWrapper(this.targetSegmentState.Segment, this.polygonRenderingService);
            }

            // A near-zero sweep makes the segment a line and skips all the arc geometry.
            if (Math.Abs(angle) < SegmentHelper.Epsilon)
            {
                this.targetSegmentWrapper?.MakeLine();
                return;
            }

            Point arcStartPoint;
            Point arcEndPoint;

            bool aproxRotate;
            // A line has no arc data yet, so its angles, radius and center are zeroed before it
            // becomes an arc. Its chord then runs from its own point to the second segment's
            // point.
            if (segment.Kind == PolySegmentKind.Line)
            {
                segment.Angle1 = 0;
                segment.Angle2 = 0;
                segment.Radius = 0;
                segment.Center = segment.Point;

                this.targetSegmentWrapper.MakeArc();

                arcStartPoint = segment.Point;
                arcEndPoint = this.secondSegmentWrapper.SegmentPoint;
            }
            else
            {
                arcStartPoint = this.targetSegmentWrapper.ArcStartPoint;
                arcEndPoint = this.targetSegmentWrapper.ArcEndPoint;
            }

            // At exactly ±180 the center is the chord midpoint, so the center-to-midpoint
            // direction below would be a zero vector. The half-circle branch instead takes a point
            // perpendicular to the chord.
            if (Math.Abs(angle) != 180)
            {
                var aproxCenter = GetTargetCenterPointByAngle(arcStartPoint, arcEndPoint, angle, out aproxRotate);
                var aproxRaduis = (arcStartPoint - aproxCenter).Length;

                var aproxHalfArcCenter = VectorExtensions.GetMiddlePoint(arcStartPoint, arcEndPoint);
                var aproxRotateDirection = aproxHalfArcCenter - aproxCenter;

                aproxRotateDirection.Normalize();

                // Beyond 180 degrees the arc lies on the far side of the center, so the point on
                // the circle is taken away from the chord midpoint.
                if (Math.Abs(angle) > 180)
                {
                    aproxRotateDirection = -aproxRotateDirection;
                }

                // A point on the circle in the chosen direction, passed with both ends and the
                // center to InitArcByAllArcPoints.
                var aproxEndPoint = aproxCenter + aproxRotateDirection * aproxRaduis;

                this.targetSegmentWrapper.InitArcByAllArcPoints(arcStartPoint, arcEndPoint, aproxCenter, aproxEndPoint);
            }
            else
            {
                var halfArcCenter = VectorExtensions.GetMiddlePoint(arcStartPoint, arcEndPoint);
                var centerPoint = arcStartPoint - halfArcCenter;

                aproxRotate = angle > 0;

                // The sign of the angle picks which side of the chord this point lies on.
                var normal = aproxRotate ? centerPoint.OrthogonalRight() : centerPoint.OrthogonalLeft();

                var endPoint = halfArcCenter + normal;

                this.targetSegmentWrapper.InitArcByAllArcPoints(arcStartPoint, arcEndPoint, halfArcCenter, endPoint);
            }

            this.targetSegmentWrapper.UpdateTargetArc();
        }

        /// <summary>
        /// Finds the circle center for a chord and a sweep. Half the chord divided by cos(90 -
        /// sweep/2) is the radius. For example, a chord of length 2 with a 90-degree sweep gives 45
        /// degrees and a distance of 1 / cos 45 ≈ 1.414. The center is reached by rotating the
        /// start-to-midpoint direction by that angle. A sweep over 180 uses 360 minus the sweep,
        /// and the rotation flips when exactly one of "counter-clockwise" and "major" holds.
        /// </summary>
        private static Point GetTargetCenterPointByAngle(Point arcStartPoint, Point arcEndPoint, double arcAngleDegree, out bool rotateCCw)
        {
            var arcCenterPoint = VectorExtensions.GetMiddlePoint(arcStartPoint, arcEndPoint);

            rotateCCw = arcAngleDegree > 0;
            if (Math.Abs(arcAngleDegree) < SegmentHelper.Epsilon)
            {
                return arcCenterPoint;
            }

            var startCenterDir = arcCenterPoint - arcStartPoint;

            var startCenterDir2 = startCenterDir;
            startCenterDir2.Normalize();

            var major = Math.Abs(arcAngleDegree) > 180d;
            if (major)
            {
                arcAngleDegree = 360d - Math.Abs(arcAngleDegree);
            }

            var halfArcAngleDegree = 90d - Math.Abs(arcAngleDegree) / 2d;

            var halfArcAngle = halfArcAngleDegree.ToRadians();

            var aproxCenterStartDist = startCenterDir.Length / Math.Cos(halfArcAngle);

            // A 180-degree sweep gives a zero angle here, and the center is then the chord
            // midpoint itself.
            if (halfArcAngle == 0d)
            {
                return arcCenterPoint;
            }

            if (rotateCCw ^ major)
            {
                halfArcAngle *= -1d;
            }

            var vector = startCenterDir2.RotateCounterClockwise(halfArcAngle, aproxCenterStartDist);
            var aproxCenterPoint = arcStartPoint + vector;
            return aproxCenterPoint;
        }

        public void Cancel()
        {
            // Dropping the wrapper makes the next EditAngle start from the restored segment
            // instead of the discarded edit.
            this.targetSegmentWrapper = null;
            this.targetSegmentState.Rollback();
            this.secondSegmentState.Rollback();
        }

        public ICommand[] GetChangedCommands(RegionDocumentItem region)
        {
            // One command per segment, each built from the state captured at construction.
            return new ICommand[]
                   {
                       new ChangeSegmentCommand(region, this.targetSegmentState),
                       new ChangeSegmentCommand(region, this.secondSegmentState)
                   };
        }
    }
}
