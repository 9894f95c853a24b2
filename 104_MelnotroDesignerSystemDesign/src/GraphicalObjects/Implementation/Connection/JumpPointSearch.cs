/*
 * Jump point search on a four-connected grid where each cell has separate horizontal and vertical
 * walkability, used to find orthogonal routes. Grid holds Node objects carrying both walkability
 * and per-search state, so callers must call Clear, then set walkability, then call StartSearch.
 * StartSearch keeps an open list sorted by F in descending order and pops from its end, expanding
 * each node through IdentifySuccessors. IdentifySuccessors uses FindNeighbors to prune directions
 * and Jump to skip straight runs up to the next cell where the route could turn. All returned
 * points are shared instances from a static cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public class JumpPointSearch
    {
        private const int PointValueSize = 200;
        private static readonly NodeComparer NodesComparer = new NodeComparer();
        /// <summary>
        /// Static cache of Point objects for coordinates -199 to 199 on each axis, filled on first
        /// use and shared by all instances; the same object comes back for the same coordinates, so
        /// callers must not change it.
        /// </summary>
        private static Point[,] pointValue;

        private Node endNode;
        private List<Node> openNodes;
        private Node startNode;

        public JumpPointSearch()
        {
            Field = new Grid();
            openNodes = new List<Node>();
        }

        public Grid Field { get; }

        public void Clear()
        {
            Field.Clear();
            openNodes.Clear();
        }

        public Point[] StartSearch(int fromX, int fromY, int toX, int toY)
        {
            // set the `g` and `f` value of the start node to be 0
            endNode = Field.GetNodeAt(fromX, fromY);
            // endNode comes from the from coordinates and startNode from the to coordinates, so
            // the search expands from (toX, toY) and stops on reaching (fromX, fromY). Node state
            // is not reset here, so Clear must have run since the last search.
            startNode = Field.GetNodeAt(toX, toY);

            startNode.G = 0;
            startNode.F = 0;

            // push the start node into the open list
            openNodes.Add(startNode);
            startNode.Opened = true;

            // while the open list is not empty
            while (openNodes.Count > 0)
            {
                // pop the position of node with the lowest `f` value from the open list
                var node = openNodes[openNodes.Count - 1];
                // The list is sorted with the highest F first, so the last entry has the lowest F;
                // removing from the end also avoids shifting the list.
                openNodes.RemoveAt(openNodes.Count - 1);
                node.Closed = true;

                // if reached the end position, construct the path and return it
                if (node.Equals(endNode))
                {
                    // Equals compares coordinates only, so any Node at the end cell matches.
                    return BackTrace(endNode);
                }

                // identify successors for the current node
                IdentifySuccessors(node);
            }
            // fail to find the path
            return new Point[0];
        }

        /// <summary>
        /// Follows Parent links from the reached cell back to the search's start node, then
        /// reverses. Starting at (1,6) whose parent is (5,6), whose parent is (5,2), the list
        /// builds as [(1,6),(5,6),(5,2)] and returns as [(5,2),(5,6),(1,6)]. Only jump points
        /// appear, not every cell between them.
        /// </summary>
        private Point[] BackTrace(Node node)
        {
            var path = new List<Point>();

            path.Add(GetPoint(node.X, node.Y));
            while (node.Parent != null)
            {
                node = (Node)node.Parent;
                path.Add(GetPoint(node.X, node.Y));
            }

            path.Reverse();

            return path.ToArray();
        }

        /// <summary>
        /// Yields candidate directions for a node. The start node has no parent and gets each of
        /// its four grid neighbors that is walkable along the axis of that step. Other nodes are
        /// pruned to the two sideways cells and the cell straight ahead, never back toward the
        /// parent.
        /// </summary>
        private IEnumerable<Point> FindNeighbors(Node node)
        {
            var parent = (Node)node?.Parent;
            var x = node.X;
            var y = node.Y;
            var grid = Field;

            // directed pruning: can ignore most neighbors, unless forced.
            if (parent != null)
            {
                var px = parent.X;
                var py = parent.Y;

                // get the normalized direction of travel
                var dx = (x - px) / Math.Max(Math.Abs(x - px), 1);
                // Direction is reduced to -1, 0 or 1: a jump from x 3 to x 7 gives 4 / 4 = 1. Only
                // one of dx and dy is nonzero because every jump is orthogonal.
                var dy = (y - py) / Math.Max(Math.Abs(y - py), 1);

                // search horizontally; a step up or down needs the cell's vertical walkability
                if (dx != 0)
                {
                    if (grid.IsWalkableVertical(x, y - 1))
                    {
                        yield return GetPoint(x, y - 1);
                    }

                    if (grid.IsWalkableVertical(x, y + 1))
                    {
                        yield return GetPoint(x, y + 1);
                    }

                    if (grid.IsWalkableHorizontal(x + dx, y))
                    {
                        yield return GetPoint(x + dx, y);
                    }
                }
                // search vertically; a step left or right needs the cell's horizontal walkability
                else if (dy != 0)
                {
                    if (grid.IsWalkableHorizontal(x - 1, y))
                    {
                        yield return GetPoint(x - 1, y);
                    }

                    if (grid.IsWalkableHorizontal(x + 1, y))
                    {
                        yield return GetPoint(x + 1, y);
                    }

                    if (grid.IsWalkableVertical(x, y + dy))
                    {
                        yield return GetPoint(x, y + dy);
                    }
                }
            }
            else
            {
                var neighbors = grid.GetNeighbors(node);
                foreach (var neighbor in neighbors)
                {
                    yield return GetPoint(neighbor.X, neighbor.Y);
                }
            }
        }

        private double GetDistance(double dx, double dy)
        {
            // For G this equals the run length of a straight orthogonal jump, e.g. (2,3) to (2,7)
            // is 4; for H it is the straight-line distance to the end cell, e.g. dx 3 and dy 4
            // give 5.
            return Math.Sqrt(dx * dx + dy * dy);
        }

        private double GetParentWeight(Node node)
        {
            var weight = 1d;

            var parent = (Node)node.Parent;

            int mainDir = 0;
            int subDir = 0;
            int newMainDir = 0;
            int newSubDir = 0;

            while (parent != null)
            {
                var grandparent = (Node)parent.Parent;
                if (grandparent != null)
                {
                    mainDir = (grandparent.X - parent.X == 0) ? 0 : 1;
                    subDir = (grandparent.Y - parent.Y == 0) ? 0 : 1;

                    if (mainDir != newMainDir || subDir != newSubDir)
                    {
                        newMainDir = mainDir;
                        newSubDir = subDir;
                        weight *= 100;
                    }
                }

                parent = grandparent;
            }
            return weight;
        }

        private Point GetPoint(int x, int y)
        {
            if (pointValue == null)
            {
                // 401 entries per axis with an offset of 200, so coordinate x is stored at index x
                // + 200.
                pointValue = new Point[2 * PointValueSize + 1, 2 * PointValueSize + 1];

                for (int i = -PointValueSize + 1; i < PointValueSize; i++)
                {
                    for (int j = -PointValueSize + 1; j < PointValueSize; j++)
                    {
                        pointValue[i + PointValueSize, j + PointValueSize] = new Point { X = i, Y = j };
                    }
                }
            }
            return pointValue[x + PointValueSize, y + PointValueSize];
        }

        /// <summary>
        /// Jumps from node toward each candidate neighbor and relaxes the jump point reached. If
        /// that point is new, or the route through node is shorter, its G, Parent and F are
        /// updated. H is computed once per node per search and then kept.
        /// </summary>
        private void IdentifySuccessors(Node node)
        {
            var x = node.X;
            var y = node.Y;

            var grid = Field;
            var neighbors = FindNeighbors(node).ToArray();
            var end = endNode;
            var endX = end.X;
            var endY = end.Y;

            for (var k = 0; k < neighbors.Length; ++k)
            {
                var neighbor = neighbors[k];
                // Jump receives the neighbor cell and node's own cell so it can derive the
                // direction; null means that direction reaches no jump point.
                var jumpPoint = Jump(neighbor.X, neighbor.Y, x, y);

                if (jumpPoint != null)
                {
                    var jx = jumpPoint.X;
                    var jy = jumpPoint.Y;

                    var jumpNode = grid.GetNodeAt(jx, jy);

                    // Closed nodes are final; GetNodeAt also returns cells outside the grid marked
                    // Closed, so they are skipped here.
                    if (jumpNode.Closed)
                        continue;

                    var d = GetDistance(Math.Abs(jx - x), Math.Abs(jy - y));
                    // Example: node at (2,3) with G 4 and jump point (2,7) gives ng 8; with the
                    // end at (5,7), H is 3 and F becomes 11.
                    var ng = node.G + d; // next `g` value

                    if (!jumpNode.Opened || ng < jumpNode.G)
                    {
                        jumpNode.G = ng;
                        jumpNode.H = jumpNode.H ?? GetDistance(Math.Abs(jx - endX), Math.Abs(jy - endY));
                        jumpNode.Parent = node;
                        jumpNode.F = jumpNode.G + jumpNode.H.Value;

                        if (!jumpNode.Opened)
                        {
                            openNodes.Add(jumpNode);
                            jumpNode.Opened = true;
                            // Sorting the whole list keeps the lowest F at the end for the pop in
                            // StartSearch. Both branches sort because a changed F can move an
                            // already opened node.
                            openNodes.Sort(NodesComparer);
                        }
                        else
                        {
                            openNodes.Sort(NodesComparer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks from (x, y) in the direction away from (px, py), one cell per recursive call, and
        /// returns the first cell that is the end cell or has a forced neighbor. It returns null
        /// once a cell is blocked for that axis. Recursion depth grows with the length of a
        /// straight run.
        /// </summary>
        private Point Jump(int x, int y, int px, int py)
        {
            var grid = Field;
            var dx = x - px;
            var dy = y - py;

            // A cell not walkable along the direction of travel stops the jump.
            if (dx != 0 ? !grid.IsWalkableHorizontal(x, y) : !grid.IsWalkableVertical(x, y))
            {
                return null;
            }

            if (grid.GetNodeAt(x, y).Equals(endNode))
            {
                return GetPoint(x, y);
            }

            // check for forced neighbors
            if (dx != 0) // moving along x
            {
                // A forced neighbor exists where a side cell is open vertically here but the
                // matching side cell of the previous cell is not, meaning a blocked area just
                // ended and the route may need to turn here.
                if ((grid.IsWalkableVertical(x, y - 1) && !grid.IsWalkableVertical(x - dx, y - 1)) ||
                    (grid.IsWalkableVertical(x, y + 1) && !grid.IsWalkableVertical(x - dx, y + 1)))
                {
                    return GetPoint(x, y);
                }
            }
            else if (dy != 0) // moving along y
            {
                if ((grid.IsWalkableHorizontal(x - 1, y) && !grid.IsWalkableHorizontal(x - 1, y - dy)) ||
                    (grid.IsWalkableHorizontal(x + 1, y) && !grid.IsWalkableHorizontal(x + 1, y - dy)))
                {
                    return GetPoint(x, y);
                }

                // when moving vertically, must check for horizontal jump points
                if (Jump(x + 1, y, x, y) != null || Jump(x - 1, y, x, y) != null)
                {
                    // Each vertical step also scans left and right; if either horizontal run finds
                    // a jump point, this cell is returned so the turn is expanded from it.
                    // Horizontal scans never branch vertically, which bounds the recursion.
                    return GetPoint(x, y);
                }
            }

            // Nothing stops the walk here, so it continues one cell further in the same direction.
            return Jump(x + dx, y + dy, x, y);
        }

        /// <summary>
        /// Fixed-size array of Node objects indexed [x, y]; walkability queries outside 0..Width-1
        /// and 0..Height-1 report false instead of throwing. Create must run before any other
        /// member.
        /// </summary>
        public class Grid
        {
            private int height;

            private Node[,] nodes;

            private int width;

            public int Height => height;

            public int Width => width;

            /// <summary>
            /// Resets every node to walkable on both axes and clears all search state; nodes keep
            /// their identity, so references held elsewhere see the reset.
            /// </summary>
            public void Clear()
            {
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        var node = nodes[i, j];

                        node.IsWalkableHorizontal = true;
                        node.IsWalkableVertical = true;

                        node.Closed = false;
                        node.F = 0;
                        node.G = 0;
                        node.H = null;
                        node.Opened = false;
                        node.Parent = null;
                    }
                }
            }

            /// <summary>
            /// The new grid holds the same Node objects as this one, so changes to a node's
            /// walkability or search state show in both grids.
            /// </summary>
            public Grid Clone()
            {
                var grid = new Grid();

                grid.Create(width, height);

                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        grid.SetNode(nodes[i, j]);
                    }
                }

                return grid;
            }

            public void Create(int width, int height)
            {
                nodes = new Node[width, height];
                this.width = width;
                this.height = height;

                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        nodes[i, j] = new Node
                        {
                            X = i,
                            Y = j,
                            IsWalkableHorizontal = true,
                            IsWalkableVertical = true
                        };
                    }
                }
            }

            /// <summary>
            /// Yields up to four orthogonal neighbors in the order up, right, down, left, each only
            /// if walkable along the axis of that step.
            /// </summary>
            public IEnumerable<Node> GetNeighbors(Node node)
            {
                var x = node.X;
                var y = node.Y;

                if (IsWalkableVertical(x, y - 1))
                {
                    yield return nodes[x, y - 1];
                }

                if (IsWalkableHorizontal(x + 1, y))
                {
                    yield return nodes[x + 1, y];
                }

                if (IsWalkableVertical(x, y + 1))
                {
                    yield return nodes[x, y + 1];
                }

                if (IsWalkableHorizontal(x - 1, y))
                {
                    yield return nodes[x - 1, y];
                }
            }

            /// <summary>
            /// Outside the grid a new Node is returned and not stored. It is marked Opened and
            /// Closed and unwalkable, so search code treats it as finished and never adds it to the
            /// open list.
            /// </summary>
            public Node GetNodeAt(int x, int y)
            {
                if (!IsInGrid(x, y))
                {
                    return new Node
                    {
                        X = x,
                        Y = y,
                        Closed = true,
                        IsWalkableHorizontal = false,
                        IsWalkableVertical = false,
                        Opened = true
                    };
                }

                return nodes[x, y];
            }

            public bool IsInGrid(int x, int y)
            {
                return x >= 0 && x < width && y >= 0 && y < height;
            }

            public bool IsWalkableHorizontal(int x, int y)
            {
                return IsInGrid(x, y) && nodes[x, y].IsWalkableHorizontal;
            }

            public bool IsWalkableVertical(int x, int y)
            {
                return IsInGrid(x, y) && nodes[x, y].IsWalkableVertical;
            }

            /// <summary>
            /// Replaces the stored object at the node's own coordinates, and out-of-grid nodes are
            /// ignored; the caller's object becomes the grid node with its search state taken as
            /// given.
            /// </summary>
            public void SetNode(Node node)
            {
                if (!IsInGrid(node.X, node.Y))
                {
                    return;
                }

                nodes[node.X, node.Y] = node;
            }

            /// <summary>
            /// Changes walkability in place and resets that node's search state; out-of-grid
            /// coordinates are ignored.
            /// </summary>
            public void SetNode(int x, int y, bool isWalkableHorizontal, bool isWalkableVertical)
            {
                if (x < 0 || x >= Width || y < 0 || y >= Height)
                {
                    return;
                }

                var node = nodes[x, y];
                node.IsWalkableHorizontal = isWalkableHorizontal;
                node.IsWalkableVertical = isWalkableVertical;

                node.Closed = false;
                node.F = 0;
                node.G = 0;
                node.H = null;
                node.Opened = false;
                node.Parent = null;
            }

            private Node Get(int x, int y)
            {
                return nodes[x, y];
            }
        }

        /// <summary>
        /// Per-cell data: walkability for each axis plus search state. G is the cost from the
        /// search start, and H is the cached straight-line estimate to the end, null until first
        /// computed. F is their sum.
        /// </summary>
        public class Node
        {
            public bool Closed { get; set; }
            public double F { get; set; }
            public double G { get; set; }
            public double? H { get; set; }
            public bool IsWalkableHorizontal { get; set; }
            public bool IsWalkableVertical { get; set; }
            public bool Opened { get; set; }
            /// <summary>
            /// Holds a Node, which the search code casts back.
            /// </summary>
            public object Parent { get; set; }
            public int X { get; set; }
            public int Y { get; set; }

            /// <summary>
            /// Equality uses coordinates only; obj must be a non-null Node or the cast or member
            /// access throws.
            /// </summary>
            public override bool Equals(object obj)
            {
                var node = (Node)obj;
                return node.X == X && node.Y == Y;
            }

            public override int GetHashCode()
            {
                // Agrees with Equals: equal coordinates always give equal hashes.
                return X ^ Y;
            }
        }

        public class NodeComparer : IComparer<Node>
        {
            /// <summary>
            /// Puts higher F first, the reverse of ascending order, so a sorted open list ends with
            /// its lowest-F node.
            /// </summary>
            public int Compare(Node x, Node y)
            {
                if (x.F > y.F)
                {
                    return -1;
                }
                if (x.F < y.F)
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Mutable integer cell coordinates; instances handed out by GetPoint are shared.
        /// </summary>
        public class Point
        {
            public int X { get; set; }
            public int Y { get; set; }
        }
    }
}
