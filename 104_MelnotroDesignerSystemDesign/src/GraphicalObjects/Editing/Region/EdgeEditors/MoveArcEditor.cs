/*
 * Moves an arc edge using the shared drag logic of MoveEdgeEditorBase, measuring the cursor shift
 * from the arc's own middle point and refitting the arc to the new end points.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
	public class MoveArcEditor : MoveEdgeEditorBase
	{
		public MoveArcEditor(
			DrawingPolySegment previousSegment, DrawingPolySegment targetSegment, DrawingPolySegment secondSegment, DrawingPolySegment nextSegment,
			IPolygonRenderingService polygonRenderingService)
			: base(previousSegment, targetSegment, secondSegment, nextSegment, polygonRenderingService)
		{
		}

		/// <summary>
		/// A cursor placed exactly on the arc's middle point gives zero shift.
		/// </summary>
		protected override Point TargetEdgeMiddlePoint => targetSegmentWrapper.ArcMiddlePoint;

		/// <summary>
		/// Both ends are set first, and UpdateTargetArc is called once afterwards.
		/// </summary>
		protected override void EditEdge(Point edgeStartPoint, Point edgeEndPoint)
		{
			targetSegmentWrapper.EditArcSegmentByStartPoint(edgeStartPoint);
			targetSegmentWrapper.EditArcSegmentByEndPoint(edgeEndPoint);
			targetSegmentWrapper.UpdateTargetArc();
		}
	}
}
