/*
 * Drags one polygon edge, from the target segment's point to the second segment's point, sideways
 * along its unit left normal while keeping it parallel. Four segment states (previous, target,
 * second, next) hold the edit. On each cursor move the editor clamps the shift with bounds taken
 * from the neighbours and their meeting vertex, and cuts the neighbours with the shifted edge line
 * to find the new ends. It then reshapes the neighbours, lets the subclass rebuild the edge, and
 * flags edges that collapsed. GetChangedCommands turns the states into change or remove commands.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
	public abstract class MoveEdgeEditorBase : IEdgeEditor
	{
		/// <summary>
		/// Outcome of BendTest: ArcBentAxis if the chord between two arc points crosses the
		/// circle's diameter along the drag axis, ArcNotBentAxis if not, and ArcEndWithBent if the
		/// first point fails HasDistance against either end of that diameter.
		/// </summary>
		private enum BentTestResults
		{
			ArcNotBentAxis,
			ArcBentAxis,
			ArcEndWithBent
		}

		protected SegmentWrapper previousSegmentWrapper;
		protected SegmentState previousSegmentState;
		protected SegmentWrapper targetSegmentWrapper;
		protected SegmentState targetSegmentState;
		protected SegmentWrapper secondSegmentWrapper;
		protected SegmentState secondSegmentState;
		protected SegmentWrapper nextSegmentWrapper;
		protected SegmentState nextSegmentState;
		protected Point vertexPoint;
		protected IPolygonRenderingService polygonRenderingService;

		/// <summary>
		/// Filled by MEF composition, not by the constructor, so the editor must be composed before
		/// EditSegments runs; every line intersection depends on it.
		/// </summary>
		[Import]
		protected IMathService mathService;

		/// <summary>
		/// Small nudges along the edge direction for arc neighbours; they are fixed on the first
		/// move of a drag and cleared by Cancel.
		/// </summary>
		private Vector? previousArcSegmentEpsilonShift;
		private Vector? secondArcSegmentEpsilonShift;

		protected abstract Point TargetEdgeMiddlePoint { get; }

		protected abstract void EditEdge(Point edgeStartPoint, Point edgeEndPoint);

		/// <summary>
		/// Removal flags, recomputed on each move from the new edge ends; GetChangedCommands counts
		/// them and turns each set flag into a remove command.
		/// </summary>
		private bool IsTargetEdgeShouldBeRemoved { get; set; }

		private bool IsSecondEdgeShouldBeRemoved { get; set; }

		private bool IsNextEdgeShouldBeRemoved { get; set; }

		private bool IsPreviousEdgeShouldBeRemoved { get; set; }

		protected MoveEdgeEditorBase(
			DrawingPolySegment previousSegment, DrawingPolySegment targetSegment, DrawingPolySegment secondSegment, DrawingPolySegment nextSegment,
			IPolygonRenderingService polygonRenderingService)
		{
			this.polygonRenderingService = polygonRenderingService;
			previousSegmentState = new SegmentState(previousSegment);
			targetSegmentState = new SegmentState(targetSegment);
			secondSegmentState = new SegmentState(secondSegment);
			nextSegmentState = new SegmentState(nextSegment);
			previousSegmentWrapper = new SegmentWrapper(previousSegmentState.Segment, polygonRenderingService);
			targetSegmentWrapper = new SegmentWrapper(targetSegmentState.Segment, polygonRenderingService);
			secondSegmentWrapper = new SegmentWrapper(secondSegmentState.Segment, polygonRenderingService);
			nextSegmentWrapper = new SegmentWrapper(nextSegmentState.Segment, polygonRenderingService);
		}

		protected Vector DetermineShift(Point cursorPoint)
		{
			return cursorPoint - TargetEdgeMiddlePoint;
		}

		/// <summary>
		/// Finds where the previous and second segments, extended, meet; this is the vertex the
		/// dragged edge is kept from passing. Returns null when they don't meet.
		/// </summary>
		private Point? CalculateVertexPoint()
		{
			// With one arc and one line, the arc's full circle is cut by the line of the other
			// neighbour: for an arc before the edge, the line through the second and next points;
			// for an arc after it, the line through the target and previous points.
			if (previousSegmentWrapper.IsArc && secondSegmentWrapper.IsLine)
			{
				return GetLineArcIntersection(previousSegmentWrapper, secondSegmentWrapper.SegmentPoint, nextSegmentWrapper.SegmentPoint);
			}

			if (previousSegmentWrapper.IsLine && secondSegmentWrapper.IsArc)
			{
				return GetLineArcIntersection(secondSegmentWrapper, targetSegmentWrapper.SegmentPoint, previousSegmentWrapper.SegmentPoint);
			}

			if (previousSegmentWrapper.IsLine || secondSegmentWrapper.IsLine)
			{
				return mathService.GetLinesIntersectionPoint(
					Tuple.Create<Point, Point>(previousSegmentWrapper.SegmentPoint, targetSegmentWrapper.SegmentPoint),
					Tuple.Create<Point, Point>(secondSegmentWrapper.SegmentPoint, nextSegmentWrapper.SegmentPoint));
			}

			// When both neighbours are arcs, the circles come from the pre-drag copies, not from
			// segments already reshaped by earlier moves.
			var previousSegment = previousSegmentState.CloneOldSegment();
			var secondSegment = secondSegmentState.CloneOldSegment();
			var result = ArcGeometryHelper.GetCirclesIntersectionPoints(previousSegment.Center, previousSegment.Radius, secondSegment.Center, secondSegment.Radius);
			if (result == null)
			{
				return null;
			}

			if (result.Length == 1)
			{
				return result[0];
			}

			// Of two crossings, the one nearer the target's old point is used: (0,0) and (4,0)
			// against (1,0) give squared distances 1 and 9, so (0,0) is returned.
			var first = result[0];
			var second = result[1];
			return  (targetSegmentState.OldSegmentPoint - first).LengthSquared < (targetSegmentState.OldSegmentPoint - second).LengthSquared
				? first
				: second;
		}

		/// <summary>
		/// Builds the allowed shift along the axis, measured from zeroPoint, as one bound for the
		/// previous side and one for the next side; EditSegments intersects the two.
		/// </summary>
		private Tuple<Bounds, Bounds> DetermineMovingBounds(Vector axis, Point zeroPoint)
		{
			var middlePoint = targetSegmentState.OldSegmentPoint.GetMiddlePoint(secondSegmentState.OldSegmentPoint);
			var vertexBounds = Bounds.Unrestricted;
			var vertexPoint = CalculateVertexPoint();
			if (vertexPoint != null)
			{
				// A vertex on the positive side of the old midpoint caps the shift at its
				// projection, and one on the negative side floors it; a vertex projecting to 3
				// cuts a shift of 5 down to 3.
				var isPositiveAxisDirection = vertexPoint.Value.ProjectionOnAxis(axis, middlePoint) >= 0;
				var vertexAxisProjection = vertexPoint.Value.ProjectionOnAxis(axis, zeroPoint);
				vertexBounds = isPositiveAxisDirection
								   ? Bounds.CreateByMax(vertexAxisProjection)
								   : Bounds.CreateByMin(vertexAxisProjection);
			}

			var isPreviousSegmentPositiveAxisDirection = previousSegmentState.OldSegmentPoint.ProjectionOnAxis(axis, middlePoint) >= 0;
			var isNextSegmentPositiveAxisDirection = nextSegmentState.OldSegmentPoint.ProjectionOnAxis(axis, middlePoint) >= 0;
			var previousEdgeProjection = previousSegmentWrapper.SegmentPoint.ProjectionOnAxis(axis, zeroPoint);
			var nextEdgeProjection = nextSegmentWrapper.SegmentPoint.ProjectionOnAxis(axis, zeroPoint);
			var previousSegmentBounds = isPreviousSegmentPositiveAxisDirection
											? Bounds.CreateByMax(previousEdgeProjection)
											: Bounds.CreateByMin(previousEdgeProjection);

			var nextSegmentBounds = isNextSegmentPositiveAxisDirection
											? Bounds.CreateByMax(nextEdgeProjection)
											: Bounds.CreateByMin(nextEdgeProjection);

			// The vertex limit is dropped when either arc crosses the axis between the vertex and
			// its shared end.
			if (previousSegmentWrapper.IsArc && secondSegmentWrapper.IsArc && vertexPoint != null)
			{
				if (BendTest(previousSegmentWrapper, axis, vertexPoint.Value, previousSegmentWrapper.ArcEndPoint) == BentTestResults.ArcBentAxis
					|| BendTest(secondSegmentWrapper, axis, vertexPoint.Value, secondSegmentWrapper.ArcStartPoint) == BentTestResults.ArcBentAxis)
				{
					vertexBounds = Bounds.Unrestricted;
				}
			}

			previousSegmentBounds = DetermineNeighborSegmentBounds(previousSegmentWrapper, previousSegmentBounds, axis, zeroPoint, vertexPoint, vertexBounds, false);
			nextSegmentBounds = DetermineNeighborSegmentBounds(secondSegmentWrapper, nextSegmentBounds, axis, zeroPoint, vertexPoint, vertexBounds, true);

			if (previousSegmentWrapper.IsLine && secondSegmentWrapper.IsLine)
			{
				previousSegmentBounds = previousSegmentBounds.Intersect(vertexBounds);
				nextSegmentBounds = nextSegmentBounds.Intersect(vertexBounds);
			}

			return Tuple.Create<Bounds, Bounds>(previousSegmentBounds, nextSegmentBounds);
		}

		/// <summary>
		/// A line neighbour's bound is returned unchanged. An arc's bound is combined with the
		/// circle's extent, and then narrowed by the vertex bound unless the arc crosses the axis
		/// between the vertex and the shared end.
		/// </summary>
		private Bounds DetermineNeighborSegmentBounds(SegmentWrapper segment, Bounds segmentBounds, Vector axis, Point zeroPoint, Point? intersectionPoint, Bounds vertexBounds, bool isStartPointShared)
		{
			if (!segment.IsArc)
			{
				return segmentBounds;
			}

			var arcBounds = GetArcBounds(segment, axis, zeroPoint);
			if (!arcBounds.IsEmpty)
			{
				var bentTest = BendTest(segment, axis, segment.ArcStartPoint, segment.ArcEndPoint);
				// An arc that doesn't cross the axis keeps its point bound, also limited by the
				// circle; otherwise only the circle's extent applies.
				segmentBounds = bentTest == BentTestResults.ArcNotBentAxis ? segmentBounds.Intersect(arcBounds) : arcBounds;
			}

			var pointOfSecondarySegment = isStartPointShared ? segment.ArcStartPoint : segment.ArcEndPoint;
			if (intersectionPoint != null && BendTest(segment, axis, intersectionPoint.Value, pointOfSecondarySegment) != BentTestResults.ArcBentAxis)
			{
				segmentBounds = segmentBounds.Intersect(vertexBounds);
			}

			return segmentBounds;
		}

		public void EditSegments(Point cursorPoint)
		{
			// The nudges come from the pre-drag edge vector, negated for the previous side.
			if (previousArcSegmentEpsilonShift == null)
			{
				var segment = (secondSegmentState.OldSegmentPoint - targetSegmentState.OldSegmentPoint);
				previousArcSegmentEpsilonShift = CalcEpsilonShift(previousSegmentWrapper, targetSegmentWrapper.SegmentPoint, - segment);
				secondArcSegmentEpsilonShift = CalcEpsilonShift(secondSegmentWrapper, secondSegmentWrapper.SegmentPoint, segment);
			}

			var edge = GetEdge(targetSegmentState, secondSegmentState);
			var shift = DetermineShift(cursorPoint);
			var edgeLeftNormal = edge.OrthogonalLeft();
			edgeLeftNormal.Normalize();

			var oldEdgePoint = targetSegmentWrapper.SegmentPoint.GetMiddlePoint(secondSegmentWrapper.SegmentPoint);
			var movingBounds = DetermineMovingBounds(edgeLeftNormal, oldEdgePoint);
			var actualBounds = movingBounds.Item1.Intersect(movingBounds.Item2);
			// Vector times vector is a dot product, so the shift becomes a signed distance along
			// the unit normal; a cursor 4 units out, with bounds capped at 3, puts the new edge
			// midpoint 3 units out.
			var restricedShift = actualBounds.Restrict(shift * edgeLeftNormal);
			var edgePoint = oldEdgePoint + edgeLeftNormal * restricedShift;

			// Each neighbour is cut by the shifted line through edgePoint to get the new edge
			// ends; the current points serve as fallbacks when there is no crossing.
			var edgeStartPoint = EditPreviousSegment(edgePoint, -edge, targetSegmentWrapper.SegmentPoint);
			var edgeEndPoint = EditSecondSegment(edgePoint, edge, secondSegmentWrapper.SegmentPoint);

			EditEdge(edgeStartPoint, edgeEndPoint);

			// An edge is flagged when HasDistance at 1e-8 fails between its two ends: the previous
			// point and the new start, the new end and the next point, or the new start and the
			// new end.
			IsPreviousEdgeShouldBeRemoved = !edgeStartPoint.HasDistance(previousSegmentState.OldSegmentPoint, 1e-8);
			IsSecondEdgeShouldBeRemoved = !edgeEndPoint.HasDistance(nextSegmentState.OldSegmentPoint, 1e-8);
			IsTargetEdgeShouldBeRemoved = !edgeStartPoint.HasDistance(edgeEndPoint, 1e-8);
			
			Save();
		}

		/// <summary>
		/// For an arc, returns 0.0001 along the unit edge direction. The sign depends on which side
		/// of the centre the given point lies along that direction, or on the arc's middle point
		/// when the dot product is zero. A line gets a zero vector.
		/// </summary>
		private Vector CalcEpsilonShift(SegmentWrapper segment, Point startPoint, Vector edge)
		{
			if (segment.IsLine)
			{
				return new Vector(0.0, 0.0);
			}
			
			var edgeDirection = edge;
			edgeDirection.Normalize();

			var orientationDot = Math.Sign((startPoint - segment.ArcCenter) * edgeDirection);
			if (orientationDot == 0)
			{
				orientationDot = Math.Sign((segment.ArcMiddlePoint - segment.ArcCenter) * edgeDirection);
			}
			return orientationDot * 0.0001 * edgeDirection;
		}

		/// <summary>
		/// Finds the new edge start. For a line neighbour, it cuts the line from the previous point
		/// to the old target point; for an arc, it takes the circle crossing nearest the nudged
		/// translated start. Only an arc neighbour is reshaped here.
		/// </summary>
		private Point EditPreviousSegment(Point edgePointShifted, Vector edge, Point edgePoint)
		{
			var edgePointOnRay = edgePointShifted + edge / 2;
			Point? intersectionPoint;
			if (previousSegmentWrapper.IsArc)
			{
				// The nudge moves the ray's start by 0.0001 before the nearest circle crossing is
				// chosen.
				edgePointOnRay += previousArcSegmentEpsilonShift.Value;
				intersectionPoint = GetLineArcIntersection(previousSegmentWrapper, edgePointOnRay, edgePointShifted);
			}
			else
			{
				intersectionPoint = mathService.GetLinesIntersectionPoint(
					Tuple.Create(previousSegmentWrapper.SegmentPoint, targetSegmentState.OldSegmentPoint),
					Tuple.Create(edgePointShifted, edgePointOnRay));
			}
			if (intersectionPoint != null)
			{
				edgePoint = intersectionPoint.Value;
			}

			if (!previousSegmentWrapper.IsArc)
			{
				return edgePoint;
			}

			previousSegmentWrapper.RotateEndPointTo(edgePoint);
			previousSegmentWrapper.UpdateTargetArc();
			return edgePoint;
		}

		/// <summary>
		/// Mirrors EditPreviousSegment for the edge end. A line second segment is cut along its
		/// pre-drag line to the next point, and its point is moved to the crossing; an arc is
		/// rotated to start there.
		/// </summary>
		private Point EditSecondSegment(Point edgePointShifted, Vector edge, Point edgePoint)
		{
			Point? intersectionPoint;
			Vector orthogonalRightEdge = edge;
			orthogonalRightEdge.Normalize();

			var edgeEndPointAfashift = edgePointShifted + edge / 2;
			if (secondSegmentWrapper.IsArc)
			{
				edgeEndPointAfashift += (Vector)secondArcSegmentEpsilonShift;
				intersectionPoint = GetLineArcIntersection(secondSegmentWrapper, edgeEndPointAfashift, edgePointShifted);
			}
			else
			{
				intersectionPoint = mathService.GetLinesIntersectionPoint(
					Tuple.Create(secondSegmentState.OldSegmentPoint, nextSegmentState.OldSegmentPoint),
					Tuple.Create(edgePointShifted, edgeEndPointAfashift));
			}

			if (intersectionPoint != null)
			{
				edgePoint = intersectionPoint.Value;
			}

			if (secondSegmentWrapper.IsLine)
			{ 
				secondSegmentWrapper.SegmentPoint = edgePoint;
			}
			else
			{
				secondSegmentWrapper.RotateStartPointTo(edgePoint);
				secondSegmentWrapper.UpdateTargetArc();
			}
			return edgePoint;
		}

		/// <summary>
		/// Intersects the full circle with the infinite line through both points and keeps the
		/// crossing nearer lineStart; returns null when the line misses.
		/// </summary>
		private Point? GetLineArcIntersection(SegmentWrapper arcSegment, Point lineStart, Point lineEnd)
		{
			var lineDirection = lineEnd - lineStart;
			var intersections = ArcGeometryHelper.GetCircleAndLineIntersectionPoints(arcSegment.ArcCenter, arcSegment.Radius, lineStart, lineDirection);
			if (intersections == null || intersections.Length == 0)
			{
				return null;
			}

			if (intersections.Length == 1)
			{
				return intersections[0];
			}

			return (intersections[0] - lineStart).LengthSquared < (intersections[1] - lineStart).LengthSquared
						? intersections[0]
						: intersections[1];
		}

		private BentTestResults BendTest(SegmentWrapper segment, Vector axis, Point firstPoint, Point secondPoint)
		{
			var axisStart = segment.ArcCenter + axis * segment.Radius;
			var axisEnd = segment.ArcCenter - axis * segment.Radius;
			// A first point that fails HasDistance against either end of the diameter is reported
			// before the chord test runs.
			if (!firstPoint.HasDistance(axisStart, 1e-8) || !firstPoint.HasDistance(axisEnd, 1e-8))
			{
				return BentTestResults.ArcEndWithBent;
			}
			var result = new Point[2];
			// A nonzero count means the chord crosses the diameter within 1e-8.
			var segmentLines = mathService.GetLineSegmentIntersectionPoint(Tuple.Create(axisStart, axisEnd), Tuple.Create(secondPoint, firstPoint), result, 1e-8);
			return segmentLines != 0 ? BentTestResults.ArcBentAxis : BentTestResults.ArcNotBentAxis;
		}

		/// <summary>
		/// Gives the projection range of the full circle along the axis: a centre projecting to 2
		/// with radius 5 spans -3 to 7. A NaN, infinite or zero radius yields Empty.
		/// </summary>
		private Bounds GetArcBounds(SegmentWrapper segment, Vector axis, Point zeroPoint)
		{
			if (double.IsNaN(segment.Radius) || double.IsInfinity(segment.Radius) || segment.Radius == 0)
			{
				return Bounds.Empty;
			}

			var axisProjection = segment.ArcCenter.ProjectionOnAxis(axis, zeroPoint);
			return Bounds.CreateByValues(
				axisProjection + segment.Radius,
				axisProjection - segment.Radius);
		}

		/// <summary>
		/// Uses the pre-drag edge vector when the current ends coincide or give NaN, so a normal
		/// can still be formed.
		/// </summary>
		private Vector GetEdge(SegmentState firstSegment, SegmentState secondSegment)
		{
			var edge = secondSegment.Segment.Point - firstSegment.Segment.Point;
			if (Math.Abs(edge.LengthSquared) < 1e-8 || double.IsNaN(edge.LengthSquared))
			{
				edge = (Vector) (secondSegment.OldSegmentPoint - firstSegment.OldSegmentPoint);
			}

			return edge;
		}

		protected void Save()
		{
			secondSegmentState.Save();
			targetSegmentState.Save();
			previousSegmentState.Save();
			nextSegmentState.Save();
		}

		/// <summary>
		/// A removed segment is rolled back to its pre-drag values before being passed to
		/// RemoveSegmentCommand.
		/// </summary>
		private ICommand GetSegmentChangedCommands(RegionDocumentItem region, SegmentState segment, bool removeEdge)
		{
			if (removeEdge)
			{
				segment.Rollback();
				return new RemoveSegmentCommand(region, segment.Segment);
			}

			return new ChangeSegmentCommand(region, segment);
		}

		public void Cancel()
		{
			secondSegmentState.Rollback();
			targetSegmentState.Rollback();
			previousSegmentState.Rollback();
			nextSegmentState.Rollback();
			IsTargetEdgeShouldBeRemoved = false;
			IsNextEdgeShouldBeRemoved = false;
			IsPreviousEdgeShouldBeRemoved = false;
			previousArcSegmentEpsilonShift = null;
			secondArcSegmentEpsilonShift = null;
		}

		/// <summary>
		/// Cancels and returns null if removals would leave fewer than 3 nodes; for example, 4
		/// nodes with 2 flags leave 2. Otherwise it returns one command per segment: second,
		/// target, previous, next.
		/// </summary>
		public ICommand[] GetChangedCommands(RegionDocumentItem region)
		{
			var deletedEdgeCount = (IsTargetEdgeShouldBeRemoved ? 1 : 0) + (IsSecondEdgeShouldBeRemoved ? 1 : 0) + (IsPreviousEdgeShouldBeRemoved ? 1 : 0) + (IsNextEdgeShouldBeRemoved ? 1 : 0);
			if (region.NodesCount - deletedEdgeCount < 3)
			{
				Cancel();
				return null;
			}

			var firstPolygonCommand = GetSegmentChangedCommands(region, secondSegmentState, IsSecondEdgeShouldBeRemoved);
			var secondPolygonCommand = GetSegmentChangedCommands(region, targetSegmentState, IsTargetEdgeShouldBeRemoved);
			var thirdPolygonCommand = GetSegmentChangedCommands(region, previousSegmentState, IsPreviousEdgeShouldBeRemoved);
			var fourthPolygonCommand = GetSegmentChangedCommands(region, nextSegmentState, IsNextEdgeShouldBeRemoved);
			return new[] { firstPolygonCommand, secondPolygonCommand, thirdPolygonCommand, fourthPolygonCommand};
		}
	}
}
