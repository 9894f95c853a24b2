/*
 * Routes a connection through a list of stop points so that consecutive points end up joined by
 * horizontal or vertical segments. FindPath walks the shared linked list pair by pair. For each
 * pair that is not already aligned, or whose directions work against each other, it asks
 * GetConnectionPoints for intermediate corners and inserts them before the second point.
 * GetConnectionPoints picks one of five routing shapes from the two directions and the signed
 * distances, builds them from stubs of length DirectionOffset and from GetCornerPoint elbows, then
 * prunes redundant points. VisualPointTolerance is the snapping threshold throughout, so
 * coordinate differences smaller than it count as zero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public class BasicPathFinder : IPathFinder
    {
        /// <summary>
        /// Stop points in path order; routing inserts the computed corners into this same list, so
        /// it grows as the path is routed and is what the result hands back.
        /// </summary>
        private LinkedList<CornerPointItem> cornerPointsList;

        /// <summary>
        /// Copies the stop points into a new linked list, so the enumerable itself is not modified,
        /// though the CornerPointItem objects are shared with it.
        /// </summary>
        public BasicPathFinder(IEnumerable<CornerPointItem> stopPoints, double directionOffset, 
            double visualPointTolerance)
        {
            DirectionOffset = directionOffset;
            VisualPointTolerance = visualPointTolerance;
            cornerPointsList = new LinkedList<CornerPointItem>(stopPoints);
        }


        /// <summary>
        /// Length of the stub that leaves each point along its direction before any turn, and of
        /// the sideways step used when two directions oppose.
        /// </summary>
        public double DirectionOffset { get; }

        /// <summary>
        /// Distance below which a coordinate difference, a distance or a direction component is
        /// treated as zero.
        /// </summary>
        public double VisualPointTolerance { get; }


        /// <summary>
        /// Routing works in place on cornerPointsList, and the result wraps that same list together
        /// with a false flag.
        /// </summary>
        public PathFindResult FindPath()
        {
            CalculateNewCornerPoints();
            return new PathFindResult(false, cornerPointsList);
        }

        private void AssertValidateCornerPointList(string message)
        {
            
        }

        private void CalculateLineSegments()
        {
            CalculateNewCornerPoints();
        }


        /// <summary>
        /// Inserts the corners needed to get from currentNode to nextNode, placing them in order
        /// just before nextNode; the two original nodes keep their values.
        /// </summary>
        private void CalculateNewCornerPointBetweenTwoPoints(LinkedListNode<CornerPointItem> currentNode, LinkedListNode<CornerPointItem> nextNode)
        {
            Point currentPoint = currentNode.Value.Position;
            Vector currentPointDirection = currentNode.Value.Direction;

            Point nextPoint = nextNode.Value.Position;
            Vector nextPointDirection = nextNode.Value.Direction;

            // The direction points lie DirectionOffset away from the positions along their
            // directions, which gives the stub segments in GetConnectionPoints their length.
            double currentOffset = DirectionOffset;
            double nextOffset = DirectionOffset;

            Point currentDirectionPoint =
                new Point(currentPoint.X + currentPointDirection.X*currentOffset,
                    currentPoint.Y + currentPointDirection.Y*currentOffset);

            Point nextDirectionPoint =
                new Point(nextPoint.X + nextPointDirection.X*nextOffset, nextPoint.Y + nextPointDirection.Y*nextOffset);

            // Signed distances are snapped to zero under the tolerance so that a sign test on a
            // near-zero distance cannot trigger routing.
            double xDistance = nextPoint.X - currentPoint.X;
            double yDistance = nextPoint.Y - currentPoint.Y;

            if (Math.Abs(xDistance) < VisualPointTolerance)
            {
                xDistance = 0;
            }

            if (Math.Abs(yDistance) < VisualPointTolerance)
            {
                yDistance = 0;
            }

            // Routing is needed when the points or their stub ends are not on a common horizontal
            // or vertical line, or when the directions oppose on an axis and the current point
            // faces away from the next one. Aligned points with compatible directions get no
            // corners.
            if (!PointHelper.IsOnOrthogonalLine(currentDirectionPoint, nextDirectionPoint, VisualPointTolerance) 
                || !PointHelper.IsOnOrthogonalLine(currentPoint, nextPoint, VisualPointTolerance)
                ||
                (currentPointDirection.X*nextPointDirection.X < 0 && currentPointDirection.X*xDistance < 0) ||
                (nextPointDirection.Y*currentPointDirection.Y < 0 && currentPointDirection.Y*yDistance < 0))
            {
                var connectionPoints = GetConnectionPoints(currentPoint, nextPoint,
                    currentPointDirection, nextPointDirection, currentOffset,
                    nextOffset, VisualPointTolerance);
                // GetConnectionPoints returns only interior points, and each is added before
                // nextNode, so the inserted run keeps its order.
                foreach (var connectionPoint in connectionPoints)
                {
                    // A corner that IsNearby places within 1 of the next point would only
                    // duplicate it, so it is left out.
                    if (!PointHelper.IsNearby(nextPoint, connectionPoint, 1))
                    {
                        cornerPointsList.AddBefore(nextNode, new CornerPointItem { Position = connectionPoint });
                    }
                }
            }
        }

        /// <summary>
        /// The loop steps to the node that was next before the call, so corners just inserted
        /// between the two are never visited as a pair themselves. An empty or one-item list leaves
        /// the loop at once.
        /// </summary>
        private void CalculateNewCornerPoints()
        {
            LinkedListNode<CornerPointItem> currentNode = cornerPointsList.First;
            while (currentNode?.Next != null)
            {
                LinkedListNode<CornerPointItem> nextNode = currentNode.Next;
                CalculateNewCornerPointBetweenTwoPoints(currentNode, nextNode);
                currentNode = nextNode;
            }
            AssertValidateCornerPointList("CalculateLineSegments");
        }

        /// <summary>
        /// Returns the corner points strictly between point1 and point2, excluding both ends. The
        /// raw shape is built with both ends included so the pruning loop can compare each interior
        /// point with its neighbours.
        /// </summary>
        private Point[] GetConnectionPoints(Point point1, Point point2, Vector point1Direction,
            Vector point2Direction, double offset1, double offset2, double tolerance)
        {
            double xDistance = point2.X - point1.X;
            double yDistance = point2.Y - point1.Y;
            if (Math.Abs(xDistance) < VisualPointTolerance)
            {
                xDistance = 0;
            }

            if (Math.Abs(yDistance) < VisualPointTolerance)
            {
                yDistance = 0;
            }

            Point[] points = null;
            // Facing case: point1 heads toward point2 and point2 heads back toward point1 on the
            // same axis, so two elbows through the midpoint suffice. Example: (0,0) facing (1,0)
            // and (10,10) facing (-1,0) give the middle (5,5) and elbows (5,0) and (5,10).
            if ((point1Direction.X*xDistance > 0 && point2Direction.X*xDistance < 0)
                || (point1Direction.Y*yDistance > 0 && point2Direction.Y*yDistance < 0))
            {
                double middleX = (point1.X + point2.X)/2;
                double middleY = (point1.Y + point2.Y)/2;
                Point newPoint1 = GetCornerPoint(point1, middleX, middleY, point1Direction, tolerance);
                Point newPoint2 = GetCornerPoint(point2, middleX, middleY, point2Direction, tolerance);
                points = new[] {point1, newPoint1, newPoint2, point2};
            }
            else if (
                (point1Direction.IsHorizontal(tolerance) && point2Direction.IsVertical(tolerance)
                && point1Direction.X*xDistance > 0 && point2Direction.Y*yDistance < 0)
                ||
                (point1Direction.IsVertical(tolerance) && point2Direction.IsHorizontal(tolerance)
                && point1Direction.Y*yDistance > 0 && point2Direction.X*xDistance < 0))
            {
                // One horizontal and one vertical direction, with point1 heading toward point2 and
                // point2 pointing against the distance, need a single elbow. Example: (0,0) facing
                // (1,0) and (10,10) facing (0,-1) give the elbow (10,0).
                double toX = point2.X;
                double toY = point2.Y;
                Point newPointEnd = GetCornerPoint(point1, toX, toY, point1Direction, tolerance);
                points = new[] {point1, newPointEnd, point2};
            }
            else if (point1Direction.IsZero() || point2Direction.IsZero())
            {
                // When one point has no direction, its stub collapses onto the point itself. The
                // elbow between the stubs is then turned from the stub of the directed point.
                Point newPoint1 = new Point(point1.X + point1Direction.X*offset1, point1.Y + point1Direction.Y*offset1);
                Point newPoint2 = new Point(point2.X + point2Direction.X*offset2, point2.Y + point2Direction.Y*offset2);
                Point middlePoint = new Point(0, 0);
                if (point1Direction.IsZero())
                {
                    middlePoint = GetCornerPoint(newPoint2, newPoint1.X, newPoint1.Y, point2Direction, tolerance);
                }
                else
                {
                    middlePoint = GetCornerPoint(newPoint1, newPoint2.X, newPoint2.Y, point1Direction, tolerance);
                }

                points = new[] {point1, newPoint1, middlePoint, newPoint2, point2};
            }
            else if (point1Direction.X*point2Direction.X < 0 || point1Direction.Y*point2Direction.Y < 0)
            {
                // Directions oppose on an axis but do not face each other. After the stubs, both
                // sides step sideways by the offsets along a direction perpendicular to point1's,
                // and one elbow joins the two side points.
                Point newPoint1 = new Point(point1.X + point1Direction.X*offset1, point1.Y + point1Direction.Y*offset1);
                Point newPoint2 = new Point(point2.X + point2Direction.X*offset2, point2.Y + point2Direction.Y*offset2);
                Vector newPointsDirection = new Vector(point1Direction.Y, -point1Direction.X);
                // Вычисляем новое направление
                // Автотрассировка должна проложить путь между точками в том же направлении

                if (xDistance*newPointsDirection.X < 0)
                {
                    newPointsDirection.X = -newPointsDirection.X;
                }
                if (yDistance*newPointsDirection.Y < 0)
                {
                    newPointsDirection.Y = -newPointsDirection.Y;
                }
                Point newPoint21 = new Point(newPoint1.X + newPointsDirection.X*offset1,
                    newPoint1.Y + newPointsDirection.Y*offset1);
                Point newPoint22 = new Point(newPoint2.X + newPointsDirection.X*offset2,
                    newPoint2.Y + newPointsDirection.Y*offset2);

                // Example with offsets of 10: (0,0) facing (-1,0) and (10,20) facing (1,0) give
                // stubs (-10,0) and (20,20), side points (-10,10) and (20,30), and elbow (-10,30).
                // Pruning later drops (-10,10) because it lies between (-10,0) and (-10,30).
                Point middlePoint = GetCornerPoint(newPoint21, newPoint22.X, newPoint22.Y,
                    newPointsDirection, tolerance);

                points = new[] {point1, newPoint1, newPoint21, middlePoint, newPoint22, newPoint2, point2};
            }
            else
            {
                // Remaining case, such as both points facing the same way: each stub end turns
                // toward the midpoint of the two stub ends, and that midpoint links the two
                // elbows.
                Point newPoint1 = new Point(point1.X + point1Direction.X*offset1, point1.Y + point1Direction.Y*offset1);
                Point newPoint2 = new Point(point2.X + point2Direction.X*offset2, point2.Y + point2Direction.Y*offset2);
                double middleX = (newPoint1.X + newPoint2.X)/2;
                double middleY = (newPoint1.Y + newPoint2.Y)/2;

                Point newPoint1End = GetCornerPoint(newPoint1, middleX, middleY, point1Direction, tolerance);
                Point newPoint2End = GetCornerPoint(newPoint2, middleX, middleY, point2Direction, tolerance);

                Point middlePoint = new Point(middleX, middleY);
                points = new[] {point1, newPoint1, newPoint1End, middlePoint, newPoint2End, newPoint2, point2};
            }

            // An interior point is kept only if it is not near the last kept point or the next raw
            // point, and does not lie between them on one straight line; this removes duplicates
            // and collinear points. The comparison is with the next raw point, not the next kept
            // one.
            List<Point> resultList = new List<Point>();
            Point previousPoint = points[0];
            for (int i = 1; i < points.Length - 1; i++)
            {
                Point currentPoint = points[i];
                Point nextPoint = points[i + 1];
                if (!PointHelper.IsNearby(currentPoint, previousPoint, tolerance)
                    && !PointHelper.IsNearby(currentPoint, nextPoint, tolerance)
                    && !IsPointBetweenTwoPoints(currentPoint, previousPoint, nextPoint))
                {
                    resultList.Add(currentPoint);
                    previousPoint = currentPoint;
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Returns the elbow reached from point toward (toX, toY). It moves first along the axis on
        /// which the direction heads toward the target. If the direction heads away on an axis, it
        /// first sidesteps along the other axis. Either way the elbow takes one coordinate from
        /// point and the other from the target.
        /// </summary>
        private Point GetCornerPoint(Point point, double toX, double toY, Vector pointDirection,
            double tolerance)
        {
            double xDistance = toX - point.X;
            double yDistance = toY - point.Y;
            Vector directionToUse = pointDirection;

            if (Math.Abs(xDistance) < VisualPointTolerance)
            {
                xDistance = 0;
            }

            if (Math.Abs(yDistance) < VisualPointTolerance)
            {
                yDistance = 0;
            }

            if (Math.Abs(directionToUse.X) < VisualPointTolerance)
            {
                directionToUse.X = 0;
            }

            if (Math.Abs(directionToUse.Y) < VisualPointTolerance)
            {
                directionToUse.Y = 0;
            }

            if (pointDirection.X == 0 && pointDirection.Y == 0) // Нет направления
            {
                // With no direction, the elbow goes along the longer distance first, and a tie
                // moves vertically first. Example: from (0,0) to (10,3) gives (10,0).
                if (Math.Abs(xDistance) > Math.Abs(yDistance))
                {
                    return new Point(toX, point.Y);
                }
                return new Point(point.X, toY);
            }
            // Heading toward the target on an axis wins over heading away. Example: from (0,0)
            // facing (1,0) to (-5,8), X heads away and the Y component is zero, so the elbow is
            // (0,8).
            if (pointDirection.X*xDistance > 0)
            {
                return new Point(toX, point.Y);
            }
            if (pointDirection.Y*yDistance > 0)
            {
                return new Point(point.X, toY);
            }
            if (pointDirection.X*xDistance < 0)
            {
                return new Point(point.X, toY);
            }
            if (pointDirection.Y*yDistance < 0)
            {
                return new Point(toX, point.Y);
            }
            Debug.Assert(false);
            return new Point(toX, toY);
        }

        /// <summary>
        /// True only when point lies strictly between point1 and point2 on one horizontal or one
        /// vertical line, with all three pairs checked within the tolerance. Coinciding with an end
        /// does not count.
        /// </summary>
        private bool IsPointBetweenTwoPoints(Point point, Point point1, Point point2)
        {
            if (PointHelper.IsOnHorizonalLine(point, point1, VisualPointTolerance)
                && PointHelper.IsOnHorizonalLine(point, point2, VisualPointTolerance)
                && PointHelper.IsOnHorizonalLine(point1, point2, VisualPointTolerance))
            {
                if ((point1.X < point.X && point2.X > point.X)
                    || (point1.X > point.X && point2.X < point.X))
                {
                    return true;
                }
            }
            if (PointHelper.IsOnVerticalLine(point1, point, VisualPointTolerance)
                && PointHelper.IsOnVerticalLine(point, point2, VisualPointTolerance)
                && PointHelper.IsOnVerticalLine(point1, point2, VisualPointTolerance))
            {
                if ((point1.Y < point.Y && point2.Y > point.Y)
                    || (point1.Y > point.Y && point2.Y < point.Y))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports whether every consecutive pair in the list lies on a horizontal or vertical line
        /// within the tolerance; an empty or single-point list counts as valid.
        /// </summary>
        private bool ValidateCornerPointList()
        {
            LinkedListNode<CornerPointItem> currentNode = cornerPointsList.First;
            while (currentNode?.Next != null)
            {
                LinkedListNode<CornerPointItem> nextNode = currentNode.Next;
                if (!PointHelper.IsOnOrthogonalLine(currentNode.Value.Position, nextNode.Value.Position,
                    VisualPointTolerance))
                {
                    return false;
                }
                currentNode = nextNode;
            }
            return true;
        }
    }
}
