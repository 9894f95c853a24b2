/*
 * Splits an edge by inserting a copy of the target segment right after it and dragging the new
 * vertex with the cursor. The copy goes into the region directly for a live preview. Cancel
 * removes it and rolls the target back. GetChangedCommands takes it out again, so that an
 * InsertSegmentCommand performs the insertion next to the target's change command.
 */
using System.Collections.Generic;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
	public class LineToVertexEdgeEditor : IEdgeEditor
	{
		public LineToVertexEdgeEditor(RegionDocumentItem region, DrawingPolySegment targetSegment, IPolygonRenderingService polygonRenderingService)
		{
			this.region = region;
			this.targetSegment = targetSegment;
			targetSegmentWrapper = new SegmentWrapper(targetSegment, polygonRenderingService);
			targetSegmentState = new SegmentState(targetSegment);
			this.polygonRenderingService = polygonRenderingService;
		}

		public void EditSegments(Point cursorPoint)
		{
			// Only the first call clones and inserts; later calls reuse the same copy until Cancel
			// clears the state.
			if (vertexSegmentState == null)
			{
				vertexSegmentState = new SegmentState((DrawingPolySegment) targetSegment.Clone());
				vertexSegmentWrapper = new SegmentWrapper(vertexSegmentState.Segment, polygonRenderingService);
				region.InsertAfter(vertexSegmentState.Segment, targetSegment);
			}

			// The copy is an arc only when the target was one; then the copy's start and the
			// target's end are both moved to the cursor, so the two arcs meet there.
			if (vertexSegmentWrapper.IsArc)
			{
				vertexSegmentWrapper.EditArcSegmentByStartPoint(cursorPoint, vertexSegmentState);
				vertexSegmentWrapper.UpdateTargetArc();
				targetSegmentWrapper.EditArcSegmentByEndPoint(cursorPoint, targetSegmentState);
				targetSegmentWrapper.UpdateTargetArc();
			}
			else
			{
				vertexSegmentWrapper.SegmentPoint = cursorPoint;
			}
		}

		public void Cancel()
		{
			targetSegmentState.Rollback();
			if (vertexSegmentState != null)
			{
				region.RemoveSegment(vertexSegmentState.Segment);
				vertexSegmentState = null;
			}
		}

		public ICommand[] GetChangedCommands(RegionDocumentItem region)
		{
			var commands = new List<ICommand>(new[]
			{
				new ChangeSegmentCommand(region, targetSegmentState),
			});

			// The preview insertion is undone here so that the returned insert command adds the
			// segment itself, after the target's change command.
			if (vertexSegmentState != null)
			{
				region.RemoveSegment(vertexSegmentState.Segment);
				commands.Add(new InsertSegmentCommand(region, vertexSegmentState.Segment, targetSegmentState.Segment));
			}

			return commands.ToArray();
		}

		private readonly IPolygonRenderingService polygonRenderingService;
		private readonly RegionDocumentItem region;
		private readonly DrawingPolySegment targetSegment;
		private readonly SegmentWrapper targetSegmentWrapper;
		private readonly SegmentState targetSegmentState;
		private SegmentWrapper vertexSegmentWrapper;
		private SegmentState vertexSegmentState;
	}
}
