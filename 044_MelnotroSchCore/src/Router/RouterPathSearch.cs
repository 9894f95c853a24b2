/*
 * Finds a grid-aligned route between two points by a best-first search over grid cells. Move
 * prices each one-cell step from obstacles, turns, distance to the target and arrival direction,
 * and records the best cost and direction for each cell in Solutions. Search expands the cheapest
 * queued node until the queue drains, pruning nodes that cannot beat the destination's best cost.
 * RecoverSolution then follows the stored directions back from the destination. Find clears the
 * shared queue and solutions, so an instance runs one search at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Melnotro.Sch.Base.Collections;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using NLog;
using Rt_Schematic;
using Point = Melnotro.Sch.Core.Design.Point;

namespace Melnotro.Sch.Core.Router {
    public class RouterPathSearch {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IRouteCanvas canvas;

        [DebuggerDisplay("{X}, {Y}")]
        private class QueueNode : PriorityQueueNode {
            public int X { get; }
            public int Y { get; }
            public int Value { get; }
            public TLeftRightSide Direction { get; }
            public bool FirstTurnDone { get; }

            public QueueNode(int x, int y, int value, TLeftRightSide direction, bool firstTurnDone) {
                X = x;
                Y = y;
                Value = value;
                Direction = direction;
                FirstTurnDone = firstTurnDone;
            }
        }
        private readonly ObstacleCollection obstacles;
        private readonly Solutions solutions = new Solutions();
        private Point locationSrc;
        private Point locationDst;
        private Orientations orientationDest;
        private readonly PriorityQueue<QueueNode> queue = new PriorityQueue<QueueNode>(262144);
        /// <summary>
        /// Step offsets per direction, indexed by the enum value and scaled to one grid unit: Right
        /// is +Grid in X, Top is +Grid in Y, and Bottom is -Grid in Y.
        /// </summary>
        private readonly int[] moveX = new int[4];
        private readonly int[] moveY = new int[4];

        public RouterPathSearch(IRouteCanvas canvas, ObstacleCollection obstacles) {
            this.canvas = canvas;
            this.obstacles = obstacles;
            moveX[(int)TLeftRightSide.Right] = canvas.Grid;
            moveX[(int)TLeftRightSide.Left] = -canvas.Grid;
            moveX[(int)TLeftRightSide.Top] = 0;
            moveX[(int)TLeftRightSide.Bottom] = 0;
            moveY[(int)TLeftRightSide.Right] = 0;
            moveY[(int)TLeftRightSide.Left] = 0;
            moveY[(int)TLeftRightSide.Top] = canvas.Grid;
            moveY[(int)TLeftRightSide.Bottom] = -canvas.Grid;
        }

        private void Enqueue(PriorityQueue<QueueNode> q, QueueNode move) {
            q.Enqueue(move, move.Value);
        }

        private void EnqueueCheck(PriorityQueue<QueueNode> q, QueueNode move) {
            if (move != null) {
                q.Enqueue(move, move.Value);
            }
        }

        private int ManhattanDistance(Point p1, Point p2) {
            // Distance in grid cells: (0,0) to (30,20) with grid 10 gives 5.
            return (Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y)) / canvas.Grid;
        }

        private int ManhattanDistanceSimple(Point p1, Point p2) {
            return Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y);
        }

        /// <summary>
        /// Estimates the best score a route could reach: the grid distance, plus 5 unless the two
        /// sides face each other and the first points straight at the second along a shared row or
        /// column. With grid 10, (0,0) facing Right to (30,0) facing Left scores 3; if the second
        /// faced Top it would score 8.
        /// </summary>
        public int PossibleBestSolutionScore(Point location1, TLeftRightSide orientation1, Point location2, TLeftRightSide orientation2) {
            int manhattanDistance = ManhattanDistance(location1, location2);
            if (orientation1.Opposite() != orientation2) return manhattanDistance + 5;
            if (location1.Y == location2.Y) {
                if ((orientation1 == TLeftRightSide.Right && location1.X <= location2.X) || (orientation1 == TLeftRightSide.Left && location1.X >= location2.X)) return manhattanDistance;
            } else if (location1.X == location2.X) {
                if ((orientation1 == TLeftRightSide.Top && location1.Y <= location2.Y) || (orientation1 == TLeftRightSide.Bottom && location1.Y >= location2.Y)) return manhattanDistance;
            }
            return manhattanDistance + 5;
        }

        public RoutePath Find(Point location1, Orientations orientation1, Point location2, Orientations orientation2) {
            if (orientation1 == Orientations.eAny) throw new ArgumentException("Orientation = eAny", nameof(orientation1));
            if (orientation2 == Orientations.eAny) throw new ArgumentException("Orientation = eAny", nameof(orientation2));
            if (!canvas.IsInRange(location1.X, location1.Y) || !canvas.IsInRange(location2.X, location2.Y) || location1.Equals(location2))
                return new RoutePath();
            locationSrc = location1;
            locationDst = location2;
            // An arrival that moves opposite to the target's orientation is head-on: a target
            // facing Left is entered by a step moving Right, and Move adds 200 to any other
            // arrival after a turn.
            orientationDest = orientation2.Opposite();
            obstacles.Reset(location1.X, location1.Y);
            obstacles.Reset(location2.X, location2.Y);
            Point cur = location1;
            queue.Clear();
            solutions.Clear();
            // Seeds one straight step per allowed start direction plus two sideways steps. A
            // sideways start counts from 0 when the target shares that sideways line (same X for a
            // horizontal start, same Y for a vertical one) and from 200 otherwise, on top of
            // Move's turn cost.
            foreach (var direction in orientation1.GetDirections()) {
                var n = new QueueNode(cur.X, cur.Y, 0, direction, false);
                var n1 = new QueueNode(cur.X, cur.Y, 200, direction, false);
                EnqueueCheck(queue, Move(n, direction));
                if (direction.IsHorizontal()) {
                    var src = locationSrc.X == locationDst.X ? n : n1;
                    EnqueueCheck(queue, Move(src, TLeftRightSide.Top));
                    EnqueueCheck(queue, Move(src, TLeftRightSide.Bottom));
                } else {
                    var src = locationSrc.Y == locationDst.Y ? n : n1;
                    EnqueueCheck(queue, Move(src, TLeftRightSide.Right));
                    EnqueueCheck(queue, Move(src, TLeftRightSide.Left));
                }
            }
            Search();
            return RecoverSolution(location1, location2);
        }

        /// <summary>
        /// Steps from each cell against its stored direction until the source is reached, then
        /// reverses the list. With merge on, the middle point of any three in a line is dropped,
        /// scanning from the end so removals do not shift the indices still to check:
        /// (0,0),(10,0),(20,0),(20,10) becomes (0,0),(20,0),(20,10).
        /// </summary>
        private RoutePath RecoverSolution(Point srcLocation, Point dstLocation, bool merge = true) {
            var points = new List<Point>() { dstLocation };
            Point cur = dstLocation;
            while (cur != srcLocation) {
                int i = (int)solutions.Get(cur.X, cur.Y).Direction.Opposite();
                cur = new Point(cur.X + moveX[i], cur.Y + moveY[i]);
                points.Add(cur);
            }
            points.Reverse();
            if (merge) {
                // remove redundant points
                for (int i = points.Count - 3; i >= 0; i--) {
                    if ((points[i].X == points[i + 1].X && points[i + 1].X == points[i + 2].X) || (points[i].Y == points[i + 1].Y && points[i + 1].Y == points[i + 2].Y)) {
                        points.RemoveAt(i + 1);
                    }
                }
            }
            return new RoutePath(points, solutions.Get(dstLocation.X, dstLocation.Y).Value);
        }

        private void Search() {
            // A live reference, so the best destination cost tightens as soon as Move records a
            // cheaper arrival.
            Solution sol = solutions.Get(locationDst.X, locationDst.Y);
            int numSteps = 0;
            while (queue.Count != 0) {
                var node = queue.Dequeue();
                numSteps++;
                Solution sol2 = solutions.Get(node.X, node.Y);
                // Equal costs pass because Move already wrote this node's cost to its cell; a node
                // is dropped once a cheaper cost is recorded at its cell or it can no longer beat
                // the best arrival. Stepping straight back is never tried.
                if (sol2.Value >= node.Value && node.Value < sol.Value) {
                    sol2.Direction = node.Direction;
                    sol2.Value = node.Value;
                    foreach (TLeftRightSide i in Melnotro.Sch.Base.Utils.BasicTypes.AllDirections) {
                        if (i != node.Direction.Opposite()) {
                            QueueNode move = Move(node, i);
                            if (move != null && canvas.IsInRange(move.X, move.Y))
                                Enqueue(queue, move);
                        }
                    }
                }
            }

            Logger.Warn("search positions count: {0}", numSteps);
        }

        private QueueNode Move(QueueNode node, TLeftRightSide direction) {
            int newValue = node.Value;
            bool firstTurnDone = node.FirstTurnDone;
            // Changing direction costs 5, or 500 at a cell the collection marks as a connection.
            // The first turn adds 1 more when it heads away from the nearer canvas edge on that
            // axis, for example turning Right from a cell closer to MinX.
            if (direction != node.Direction) {
                newValue += obstacles.GetConnection(node.X, node.Y) == 0 ? 5 : 500;
                if (!firstTurnDone) {
                    switch (direction) {
                    case TLeftRightSide.Right:
                        if (node.X - canvas.MinX < canvas.MaxX - node.X) newValue += 1;
                        break;
                    case TLeftRightSide.Left:
                        if (node.X - canvas.MinX > canvas.MaxX - node.X) newValue += 1;
                        break;
                    case TLeftRightSide.Top:
                        if (node.Y - canvas.MinY < canvas.MaxY - node.Y) newValue += 1;
                        break;
                    case TLeftRightSide.Bottom:
                        if (node.Y - canvas.MinY > canvas.MaxY - node.Y) newValue += 1;
                        break;

                    }
                    firstTurnDone = true;
                }
            }
            // Each step costs 1 plus the new cell's obstacle value, then 1 more if it moves away
            // from the destination or 1 less if it moves closer, so a clear step toward the target
            // nets 0 and a clear step away nets 2.
            int beforeDist = ManhattanDistanceSimple(new Point(node.X, node.Y), locationDst);
            int nx = node.X + moveX[(int)direction];
            int ny = node.Y + moveY[(int)direction];
            newValue += obstacles.Get(nx, ny);
            int afterDist = ManhattanDistanceSimple(new Point(nx, ny), locationDst);
            newValue += 1;
            newValue += beforeDist < afterDist ? 1 : -1;
            // Reaching the destination is free when the step direction is an allowed arrival
            // direction or no turn has been made yet; otherwise it costs 200.
            if (nx == locationDst.X && ny == locationDst.Y && ((orientationDest.HasFlag(direction.Convert())) || !firstTurnDone))
                newValue += 0;
            else if (nx == locationDst.X && ny == locationDst.Y) newValue += 200;
            var cell = solutions.Get(nx, ny);
            // A tie is accepted and overwrites the cell's direction, so the later of two equally
            // cheap arrivals decides the path back.
            if (cell.Value < newValue) return null;
            cell.Value = newValue;
            cell.Direction = direction;
            return new QueueNode(nx, ny, newValue, direction, firstTurnDone);
        }
    }

    /// <summary>
    /// Best cost for one cell and the direction of the step that reached it; the starting value of
    /// half of Int32.MaxValue marks the cell as not yet reached.
    /// </summary>
    internal class Solution {
        public int Value { get; set; }
        public TLeftRightSide Direction { get; set; }

        public Solution() {
            Value = Int32.MaxValue / 2;
        }

        public override string ToString() {
            return $"{this.Value} {this.Direction}";
        }
    }

    /// <summary>
    /// Sparse per-cell map keyed by raw coordinates; Get creates an entry on first access, so even
    /// reads grow it until Clear.
    /// </summary>
    public class Solutions {
        private readonly Dictionary<(int, int), Solution> dp = new Dictionary<(int, int), Solution>();

        internal Solution Get(int x, int y) {
            if (!dp.TryGetValue((x, y), out var node))
                dp[(x, y)] = node = new Solution();
            return node;
        }

        public void Clear() {
            dp.Clear();
        }
    }
}
