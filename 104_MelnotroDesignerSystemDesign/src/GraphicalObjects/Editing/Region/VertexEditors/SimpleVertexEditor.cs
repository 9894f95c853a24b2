/*
 * Moves one region vertex by editing two segments: the segment that starts at the vertex and the
 * one before it. For an arc, the target segment's start point or the previous segment's end point
 * is bent through SegmentWrapper. A line target just has its point replaced. Arcs whose angle span
 * becomes a multiple of 360 are turned into lines. SegmentState snapshots taken at construction
 * let Cancel roll both segments back, and GetChangedCommands turns those states into commands.
 */
using System;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry.Comparer;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors
{
    public class SimpleVertexEditor : IVertexEditor
    {
        private readonly SegmentWrapper previousSegment;
        private readonly SegmentWrapper targetSegment;
        private readonly SegmentState previousSegmentState;
        private readonly SegmentState targetSegmentState;

        public SimpleVertexEditor(DrawingPolySegment previousSegment, DrawingPolySegment targetSegment, 
            IPolygonRenderingService polygonRenderingService)
        {
            this.previousSegment = new SegmentWrapper(previousSegment, polygonRenderingService);
            this.previousSegmentState = new SegmentState(previousSegment);
            this.targetSegment = new SegmentWrapper(targetSegment, polygonRenderingService);
            this.targetSegmentState = new SegmentState(targetSegment);
        }

        /// <summary>
        /// The original snapshots are passed in so an arc that has collapsed to zero radius can be
        /// rebuilt from its starting geometry. A previous segment that is a line is not changed
        /// here.
        /// </summary>
        public void EditSegments(Point point)
        {
            if (targetSegment.IsArc)
            {
                targetSegment.EditArcSegmentByStartPoint(point, targetSegmentState);
                UpdateSegment(targetSegment);
            }
            else
            {
                targetSegment.SegmentPoint = point;
            }

            if (previousSegment.IsArc)
            {
                previousSegment.EditArcSegmentByEndPoint(point, previousSegmentState);
                UpdateSegment(previousSegment);
            }

        }

        private void UpdateSegment(SegmentWrapper segment)
        {
            // An exact multiple of 360 means the arc has no span left. For example, start 45 and
            // end 45 give 0, and start 0 and end 360 give 360. Either way the segment becomes a
            // line instead of being written back as an arc.
            if (segment.IsArc && Math.Abs(segment.ArcEndAngle - segment.ArcStartAngle) % 360 == 0)
            {
                segment.MakeLine();
            }
            else
            {
                segment.UpdateTargetArc();
            }
        }

        public void Cancel()
        {
            // Both segments return to the state they had when this editor was built.
            this.targetSegmentState.Rollback();
            this.previousSegmentState.Rollback();
        }

        public ICommand[] GetChangedCommands(RegionDocumentItem region)
        {
            // One command for each edited segment, the target first, built from its SegmentState.
            return new ICommand[]
            {
                new ChangeSegmentCommand(region, targetSegmentState),
                new ChangeSegmentCommand(region, previousSegmentState),
            };
        }
    }
}
