/*
 * Replaces a polygon vertex with an edge between two trim points on its neighbouring edges, chosen
 * from where the cursor lies on the corner's bisector. On the first successful edit, a clone of
 * the vertex segment is inserted after it to carry the far end of the new edge. The previous edge
 * is then shortened, an arc by angle and a line through the new points. The subclass shapes the
 * vertex segment, and all states are saved. A failed calculation restores the last saved geometry
 * instead. Cancel removes the inserted segment and rolls everything back. GetChangedCommands takes
 * the insertion out of the region again and reports it as a command.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry.Comparer;
using Melnotro.Designer.SystemDesign.Infrastructure.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors
{
    internal abstract class VertexToEdgeEditorBase : IVertexEditor
    {
        protected readonly RegionDocumentItem Region;

        protected SegmentWrapper PreviousSegmentWrapper { get; set; }
        protected SegmentState PreviousSegmentState { get; set; }

        protected SegmentWrapper VertexSegmentWrapper { get; set; }
        protected SegmentState VertexSegmentState { get; set; }
        
        /// <summary>
        /// Stays null until an edit succeeds, then holds the inserted clone of the vertex segment.
        /// </summary>
        protected SegmentWrapper SecondSegmentWrapper { get; set; }
        protected SegmentState SecondSegmentState { get; set; }
        
        protected SegmentWrapper NextSegmentWrapper { get; set; }
        protected SegmentState NextSegmentState { get; set; }

        protected IPolygonRenderingService PolygonRenderingService { get; set; }

        protected VertexToEdgeEditorBase(RegionDocumentItem region, DrawingPolySegment previousSegment, 
            DrawingPolySegment vertexSegment, DrawingPolySegment nextSegment,
            IPolygonRenderingService polygonRenderingService)
        {
            Region = region;
            PolygonRenderingService = polygonRenderingService;

            VertexSegmentWrapper = new SegmentWrapper(vertexSegment, polygonRenderingService);
            PreviousSegmentWrapper = new SegmentWrapper(previousSegment, polygonRenderingService);
            NextSegmentWrapper = new SegmentWrapper(nextSegment, polygonRenderingService);

            PreviousSegmentState = new SegmentState(previousSegment);
            VertexSegmentState = new SegmentState(vertexSegment);
            NextSegmentState = new SegmentState(nextSegment);
        }

        public void EditSegments(Point cursorPoint)
        {
            // The corner is always taken from the vertex's original snapshot, so each mouse move
            // is measured from the untouched corner rather than from the last edit.
            var vertexPoint = VertexSegmentState.OldSegmentPoint;
            var toPreviousSegment = PreviousSegmentWrapper.SegmentPoint - vertexPoint;
            var toNextSegment = NextSegmentWrapper.SegmentPoint - vertexPoint;

            var haveNewPoints = TryCalculateNewEdgePoints(vertexPoint, cursorPoint,
                ref toPreviousSegment, ref toNextSegment);
            if (!haveNewPoints)
            {
                // Before any save, SavedState still equals OldState, so this returns the segments
                // to their originals.
                Restore();
                return;
            }

            if (SecondSegmentState == null)
            {
                // The clone starts with the vertex segment's kind and point, and is inserted only
                // once, directly after the vertex segment.
                SecondSegmentState = new SegmentState((DrawingPolySegment)VertexSegmentState.Segment.Clone());
                Region.InsertAfter(SecondSegmentState.Segment, VertexSegmentState.Segment);
                SecondSegmentWrapper = new SegmentWrapper(SecondSegmentState.Segment, PolygonRenderingService);
            }

            if (PreviousSegmentWrapper.IsArc)
            {
                // The ratio is the part of the leg that is kept. A 10-unit leg trimmed to 4 gives
                // (10 - 4) / 10 = 0.6. After the arc end moves, the vector is re-read from the
                // real arc end so the new edge meets the arc exactly.
                var fullSegmentLength = (PreviousSegmentWrapper.SegmentPoint - vertexPoint).Length;
                var koefficient = (fullSegmentLength - toPreviousSegment.Length) / fullSegmentLength;
                PreviousSegmentWrapper.ChangeArcAngleFromEnd(koefficient);
                PreviousSegmentWrapper.UpdateTargetArc();
                toPreviousSegment = PreviousSegmentWrapper.ArcEndPoint - vertexPoint;
            }

            if (SecondSegmentWrapper.IsArc)
            {

                // Same trimming on the next side, measured to the next segment's point. Here the
                // arc start moves, and the vector is re-read from the new start.
                var fullSegmentLength = (NextSegmentWrapper.SegmentPoint - vertexPoint).Length;
                var koefficient = (fullSegmentLength - toNextSegment.Length) / fullSegmentLength;
                SecondSegmentWrapper.ChangeArcAngleFromStart(koefficient);
                toNextSegment = SecondSegmentWrapper.ArcStartPoint - vertexPoint;
                SecondSegmentWrapper.UpdateTargetArc();
            }
            else
            {
                SecondSegmentWrapper.SegmentPoint = vertexPoint + toNextSegment;
            }

            // Saving only after EditEdge ensures the snapshots include the subclass's change to
            // the vertex segment.
            EditEdge(vertexPoint, toPreviousSegment, toNextSegment);

            Save();
        }

        protected abstract void EditEdge(Point vertexPoint, Vector toPreviousSegment, Vector toNextSegment);

        /// <summary>
        /// Works with unit vectors along both edges and the shorter leg length. The bisector gives
        /// half the corner angle in radians, and the cursor is projected onto the bisector. A
        /// projection on the far side of the vertex fails the angle check. The distance along each
        /// edge is the projection distance divided by cos of the half angle, capped at the shorter
        /// leg. For a 90 degree corner with the projection 1 from the vertex, each trim point lies
        /// 1/cos 45° ≈ 1.414 along its edge, so the new edge crosses the projected cursor point. A
        /// distance under 0.0001 also fails.
        /// </summary>
        protected virtual bool TryCalculateNewEdgePoints(Point vertexPoint, Point cursorPoint, ref Vector toFirstEdgePoint, ref Vector toSecondEdgePoint)
        {
            var toFirstEdge = toFirstEdgePoint;
            toFirstEdge.Normalize();
            var toSecondEdge = toSecondEdgePoint;
            toSecondEdge.Normalize();
            var edgeLength = Math.Min(toFirstEdgePoint.Length, toSecondEdgePoint.Length);

            var cornerDirection = toFirstEdge + toSecondEdge;
            cornerDirection.Normalize();

            var cornerAngle = Math.Abs(Vector.AngleBetween(cornerDirection, toFirstEdge).ToRadians());

            var centerPoint = vertexPoint + cornerDirection*(toFirstEdge*edgeLength + toSecondEdge*edgeLength).Length/2;
            var directionPoint = cursorPoint.NearestPointOnLine(vertexPoint, centerPoint);
            if (Math.Abs(Vector.AngleBetween(vertexPoint - directionPoint, vertexPoint - centerPoint)) > 0.0001)
            {
                return false;
            }

            var distanceToEdge = Math.Min(edgeLength, (vertexPoint - directionPoint).Length / Math.Cos(cornerAngle));
            if (Math.Abs(distanceToEdge) < 0.0001)
            {
                return false;
            }

            toFirstEdgePoint = toFirstEdge*distanceToEdge;
            toSecondEdgePoint = toSecondEdge*distanceToEdge;

            return true;
        }

        protected void Save()
        {
            // SecondSegmentState is not null-checked because Save runs only after EditSegments has
            // created it.
            SecondSegmentState.Save();
            VertexSegmentState.Save();
            PreviousSegmentState.Save();
            NextSegmentState.Save();
        }

        protected void Restore()
        {
            // Null-conditional because a failed first edit restores before the second segment
            // exists.
            SecondSegmentState?.Restore();
            VertexSegmentState?.Restore();
            PreviousSegmentState?.Restore();
            NextSegmentState?.Restore();
        }

        public void Cancel()
        {
            // The inserted segment is taken out of the region before rollback, and both second
            // fields are cleared so a later edit inserts afresh.
            if (SecondSegmentWrapper != null)
            {
                Region.RemoveSegment(SecondSegmentState.Segment);
                SecondSegmentWrapper = null;
                SecondSegmentState = null;
            }
            VertexSegmentState.Rollback();
            PreviousSegmentState.Rollback();
            NextSegmentState.Rollback();
        }

        public ICommand[] GetChangedCommands(RegionDocumentItem region)
        {
            var commands = new List<ICommand>
            {
                new ChangeSegmentCommand(region, VertexSegmentState),
                new ChangeSegmentCommand(region, PreviousSegmentState),
                new ChangeSegmentCommand(region, NextSegmentState),
            };

            // The inserted segment is removed from the region directly, and an
            // InsertSegmentCommand anchored on the vertex segment is added, so the insertion is
            // carried by a command rather than by the earlier direct change.
            if (SecondSegmentState != null)
            {
                Region.RemoveSegment(SecondSegmentState.Segment);
                commands.Add(new InsertSegmentCommand(region, SecondSegmentState.Segment, VertexSegmentState.Segment));
            }

            return commands.ToArray();
        }
    }
}
