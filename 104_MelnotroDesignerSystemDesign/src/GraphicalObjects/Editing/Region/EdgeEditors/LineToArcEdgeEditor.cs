/*
 * Bends a straight edge into an arc that passes through the cursor, or reshapes an existing arc,
 * and turns it back into a line when the cursor is collinear with the arc's ends. The target
 * segment and the following one are both held in segment states, so Cancel can roll them back and
 * GetChangedCommands can emit one change command for each.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
	public class LineToArcEdgeEditor : IEdgeEditor
	{
		public LineToArcEdgeEditor(DrawingPolySegment targetSegment, DrawingPolySegment secondSegment, IPolygonRenderingService polygonRenderingService)
		{
			this.polygonRenderingService = polygonRenderingService;

			targetSegmentState = new SegmentState(targetSegment);
			secondSegmentWrapper = new SegmentWrapper(secondSegment, polygonRenderingService);
			secondSegmentState = new SegmentState(secondSegment);
		}

		public void EditSegments(Point cursorPoint)
		{
			// A null wrapper means the target is currently treated as a line, either on the first
			// call or after collapsing back to one; it becomes a degenerate arc and is
			// re-initialised through the target point, the cursor and the next segment's point.
			if (targetSegmentWrapper == null)
			{
				var segment = targetSegmentState.Segment;
				var targetPoint = segment.Point;
				var secondPoint = secondSegmentWrapper.SegmentPoint;
				if (segment.Kind == PolySegmentKind.Line)
				{
					segment.Kind = PolySegmentKind.Arc;
					segment.Angle1 = segment.Angle2 = segment.Radius = 0;
					segment.Center = segment.Point;
				}

				targetSegmentWrapper = new SegmentWrapper(targetSegmentState.Segment, polygonRenderingService);
				targetSegmentWrapper.InitArcByMiddleAndExtremePoints(targetPoint, cursorPoint, secondPoint);
			}
			else
			{
				// This is an exact zero test: with arc ends (0,0) and (10,0), a cursor at (5,0)
				// gives a cross product of 0 and reverts to a line, while (5,0.001) keeps the arc.
				if (Vector.CrossProduct(targetSegmentWrapper.ArcStartPoint - targetSegmentWrapper.ArcEndPoint, targetSegmentWrapper.ArcStartPoint - cursorPoint) == 0)
				{
					targetSegmentState.Segment.Kind = PolySegmentKind.Line;
					targetSegmentWrapper = null;
				}
				else
				{
					targetSegmentWrapper.EditArcSegmentByMiddlePoint(cursorPoint);
					targetSegmentWrapper.UpdateTargetArc();
				}
			}
		}

		public void Cancel()
		{
			targetSegmentWrapper = null;
			targetSegmentState.Rollback();
			secondSegmentState.Rollback();
		}

		public ICommand[] GetChangedCommands(RegionDocumentItem region)
		{
			return new ICommand[]
			{
				new ChangeSegmentCommand(region, targetSegmentState),
				new ChangeSegmentCommand(region, secondSegmentState)
			};
		}

		private readonly IPolygonRenderingService polygonRenderingService;
		private readonly SegmentState targetSegmentState;
		private readonly SegmentState secondSegmentState;
		private readonly SegmentWrapper secondSegmentWrapper;
		private SegmentWrapper targetSegmentWrapper;
	}
}
