/*
 * Moves a straight edge using the shared drag logic of MoveEdgeEditorBase, measuring the cursor
 * shift from the midpoint of the edge's two end points.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
	public class MoveLineEditor : MoveEdgeEditorBase
	{
		public MoveLineEditor(
			DrawingPolySegment previousSegment, DrawingPolySegment targetSegment, DrawingPolySegment secondSegment, DrawingPolySegment nextSegment,
			IPolygonRenderingService polygonRenderingService)
			: base(previousSegment, targetSegment, secondSegment, nextSegment, polygonRenderingService)
		{
		}

		protected override Point TargetEdgeMiddlePoint
		{
			get { return targetSegmentWrapper.SegmentPoint.GetMiddlePoint(secondSegmentWrapper.SegmentPoint); }
		}

		/// <summary>
		/// Only the target point is set here, because the base class's EditSecondSegment has
		/// already updated the second segment at the edge end.
		/// </summary>
		protected override void EditEdge(Point edgeStartPoint, Point edgeEndPoint)
		{
			targetSegmentWrapper.SegmentPoint = edgeStartPoint;
		}
	}
}
