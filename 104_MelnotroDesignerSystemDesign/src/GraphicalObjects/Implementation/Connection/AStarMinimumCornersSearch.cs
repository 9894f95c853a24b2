/*
 * Finds an orthogonal grid path that keeps both length and corner count low, using a best-first
 * search over a bitmask field. The field stores, per node, whether horizontal and vertical travel
 * are allowed. Callers restrict it, set StartPoint and EndPoint, then call FindPath. FindPath
 * seeds a sorted queue with the start and expands the cheapest node into its four neighbours. It
 * records in reachedNodes each point's best length, turn count and bearings back to its
 * predecessors. Once the end heads the queue, WalkBack follows those bearings and returns the
 * start, each corner and the end.
 */
using System;
using System.Collections.Generic;
using Point = System.Windows.Point;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
	public class AStarMinimumCornersSearch
	{
        private Field field;
        private IPathAlgorithmPointConverter<Point> converter;
        private AStarPriorityQueue queue;
        /// <summary>
        /// Largest queue counter seen over all FindPath calls on this instance.
        /// </summary>
        private int maxLength;

        #region Nested types

        /// <summary>
        /// A grid node compared by value so it can key reachedNodes. Move changes the node in
        /// place, while Next returns a new one.
        /// </summary>
        public class Point
        {
            public Point(int x, int y)
            {
                X = x;
                Y = y;
            }

            /// <summary> Координаты по горизонтали</summary>
            public int X;
            /// <summary> Координаты по вертикали</summary>
            public int Y;

            /// <summary>
            /// Compares this onject with another
            /// </summary>
            /// <param name="obj">Object to comapare with</param>
            /// <returns>True if they are equal; false otherwise</returns>
            public override bool Equals(object obj)
            {
                var p = (Point)obj;
                return p.X == this.X && p.Y == this.Y;
            }

            /// <summary>
            /// Gets hash code value
            /// </summary>
            /// <returns>Hash code value</returns>
            public override int GetHashCode()
            {
                // Distinct nodes such as (0,1000) and (1,0) share this hash; Equals still tells
                // them apart.
                return X * 1000 + Y;
            }

            public void Move(BearingDir b)
            {
                X += b.X;
                Y += b.Y;
            }

            public Point Next(BearingDir b)
            {
                return new Point(X + b.X, Y + b.Y);
            }
        }

        /// <summary> Направление</summary>
        public class BearingDir
        {
            /// <summary> Смещение по x</summary>
            public int X;
            /// <summary> Смещение по y</summary>
            public int Y;
            /// <summary> Направление 0 и 1</summary>
            public int Dir;
            /// <summary> Индекс, 0-i</summary>
            public int Index;

            /// <summary>
            /// Gets the opposite direction
            /// </summary>
            /// <returns>Opposite direction</returns>
            public BearingDir GetOpposite()
            {
                // Indexes the opposites table, so each bearing's Index must match its slot there.
                return opposites[Index];
            }

            /// <summary> 0 - вниз</summary>
            public static BearingDir Down =
                new BearingDir { X = 0, Y = -1, Dir = 1, Index = 0 };


            /// <summary> 1 - влево</summary>
            public static BearingDir Left =
                new BearingDir { X = -1, Y = 0, Dir = 0, Index = 1 };

            /// <summary> 2 - вверх</summary>
            public static BearingDir Up =
                new BearingDir { X = 0, Y = 1, Dir = 1, Index = 2 };

            /// <summary> 3 - вправо</summary>
            public static BearingDir Right =
                new BearingDir { X = 1, Y = 0, Dir = 0, Index = 3 };

            /// <summary>
            /// Static initializers run in text order, so this table must stay below the four
            /// bearings or it would hold nulls. Entry i is the opposite of the bearing with Index
            /// i.
            /// </summary>
            private static BearingDir[] opposites =
            {
                BearingDir.Up,
                BearingDir.Right,
                BearingDir.Down,
                BearingDir.Left
            };
        }

        /// <summary>
        /// Ячейка поля
        /// </summary>
        public class Cell
        {
            /// <summary>
            /// Bit 0 allows horizontal travel (Dir 0, Left and Right) and bit 1 allows vertical
            /// travel (Dir 1, Up and Down); Allowed sets both.
            /// </summary>
            public const int Restricted = 0;
            public const int AllowedHorizontal = 1;
            public const int AllowedVertical = 2;
            public const int Allowed = 3;

            public int CanGoDir = Allowed;

            public void Allow()
            {
                CanGoDir = Allowed;
            }

            public void Restrict()
            {
                CanGoDir = Restricted;
            }

            /// <summary>
            /// Keeps only the other axis's bit: Restrict(0) turns 3 into 2, Restrict(1) turns 3
            /// into 1, and a later call for the other axis then yields 0.
            /// </summary>
            public void Restrict(int dir)
            {
                CanGoDir &= 1 << (1 - dir);
            }
        }

        /// <summary>
        /// Nodes are stored row by row at index y*sizeX+x with the Cell bit layout. Reads outside
        /// the grid report blocked, and writes there are ignored.
        /// </summary>
        public class Field
        {
            readonly int[] cells;
            private int sizeX;
            private int sizeY;
            readonly int[] size = new int[2];

            public Field(int sizeX, int sizeY)
            {
                size[0] = sizeX;
                size[1] = sizeY;
                this.sizeX = sizeX;
                this.sizeY = sizeY;
                cells = new int[sizeX * sizeY];
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = AStarMinimumCornersSearch.Cell.Allowed;
                }
            }

            public int SizeX
            {
                get { return size[0]; }
            }

            public int SizeY
            {
                get { return size[1]; }
            }

            public void ClearField()
            {
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = AStarMinimumCornersSearch.Cell.Allowed;
                }
            }

            /// <summary>
            /// Tests one axis bit; off-grid coordinates return false, which makes the border act as
            /// a wall.
            /// </summary>
            public bool GetAllowDir(int x, int y, int dir)
            {
                if (!InField(x, y))
                    return false;

                return (cells[y * sizeX + x] & (1 << dir)) > 0;
            }

            public int GetCell(int x, int y)
            {
                CheckXY(x, y);
                return cells[y * sizeX + x];
            }

            public void Allow(int x, int y)
            {
                if (!InField(x, y)) return;
                cells[y * sizeX + x] = AStarMinimumCornersSearch.Cell.Allowed;
            }

            public void Restrict(int x, int y)
            {
                if (!InField(x, y)) return;
                cells[y * sizeX + x] = AStarMinimumCornersSearch.Cell.Restricted;
            }

            /// <summary>
            /// Same masking as Cell.Restrict: dir 0 removes horizontal travel and keeps vertical,
            /// dir 1 the reverse. Calling it for both axes fully blocks the node.
            /// </summary>
            public void RestrictAllowDir(int x, int y, int dir)
            {
                if (!InField(x, y)) return;
                int index = y * sizeX + x;
                cells[index] = cells[index] & (1 << (1 - dir));
            }

            private void CheckXY(int x, int y)
            {
            }

            public bool InField(int x, int y)
            {
                return x >= 0 && x < SizeX && y >= 0 && y < SizeY;
            }
        }

        /// <summary>
        /// An array kept sorted by ascending Weight with the cheapest node at index 0. Add shifts
        /// later entries right and Pop shifts all left, so both take time linear in the queue
        /// length. nodeData holds a fixed 10000 entries.
        /// </summary>
        public class AStarPriorityQueue
        {
            public AStarPriorityQueue(int targetX, int targetY)
            {
                this.targetX = targetX;
                this.targetY = targetY;
            }

            public void Clear()
            {
                queueIndex = -1;
            }

            public int MaxLenght { get; set; }

            AStarMinimumCornersSearch.PointNodeData[] nodeData = new PointNodeData[10000];
            AStarMinimumCornersSearch.PointNodeData[] tempNodeData = new PointNodeData[10000];
            int queueIndex = -1;
            readonly int targetX;
            readonly int targetY;

            public AStarMinimumCornersSearch.PointNodeData Head
            {
                get { return nodeData[0]; }
            }

            /// <summary>
            /// Inserts before the first entry with a strictly larger weight, so equal weights leave
            /// in the order they were added. If no entry is larger, the item is appended.
            /// </summary>
            public void Add(AStarMinimumCornersSearch.PointNodeData item)
            {
                int weight = Weight(item);
                
                for (int i = 0; i <= queueIndex; i++)
                {
                    int d = nodeData[i].Weight;

                    if (weight < d)
                    {
                        Array.Copy(nodeData, i, nodeData, i + 1, queueIndex + 1 - i);
                        item.Weight = weight;
                        nodeData[i] = item;
                        queueIndex++;
                        return;
                    }
                }
                    
                queueIndex++;
                item.Weight = weight;
                nodeData[queueIndex] = item;
                
                MaxLenght++;
            }

            /// <summary>
            /// Calculates module
            /// </summary>
            /// <param name="value">Integer value</param>
            /// <returns>Module</returns>
            static int Abs(int value)
            {
                // Branch-free absolute value: value>>31 is 0 for non-negative input and -1 for
                // negative, so -5 gives (-5-1) ^ -1 = 5.
                return (value + (value >> 31)) ^ (value >> 31);
            }

            /// <summary>
            /// Calculates weight of the node
            /// </summary>
            /// <param name="node">Node</param>
            /// <returns>Node's weight</returns>
            int Weight(AStarMinimumCornersSearch.PointNodeData node)
            {
                AStarMinimumCornersSearch.Point point = node.Point;
                AStarMinimumCornersSearch.NodeData nodeData = node.NodeData;
                // Each step taken weighs 100, and the Manhattan distance to the target weighs
                // FutureQ per step times turns plus one, so nodes with more corners look farther
                // away. For example, length 5, 1 turn and distance 4 give 500 + 90*4*2 = 1220.
                return nodeData.Length * 100 + AStarMinimumCornersSearch.NodeData.FutureQ * (Abs(targetX - point.X) + Abs(targetY - point.Y)) * (nodeData.Turns + 1);
            }


            public bool IsEmpty
            {
                get { return queueIndex < 0; }
            }

            /// <summary>
            /// Drops the head by shifting the rest down one slot; with a single entry only the
            /// index falls.
            /// </summary>
            public void Pop()
            {
                if (queueIndex > 0)
                {
                    Array.Copy(nodeData, 1, nodeData, 0, queueIndex);
                }

                queueIndex--;
                MaxLenght--;
            }
        }

        public class PointNodeData
        {
            public Point Point;
            public NodeData NodeData;
            public int Weight;
        }

        /// <summary>
        /// Search state shared between reachedNodes and the queue entry: Length in steps, Turns so
        /// far, and Prev. Prev is a bitmask by bearing Index of the directions that lead back to
        /// predecessors, with several bits set when predecessors tie on turns.
        /// </summary>
        public class NodeData
        {
            /// <summary>
            /// Static, so changing it alters the heuristic of every search in the process.
            /// </summary>
            public static int FutureQ = 90;
            public int Length;
            public int Turns;
            public int Prev;

            /// <summary>
            /// Adds a bearing to the node data chain
            /// </summary>
            /// <param name="b">Bearing</param>
            public void AddPrev(BearingDir b)
            {
                Prev |= 1 << b.Index;
            }

            /// <summary>
            /// Checks if node has a bearing in the chain
            /// </summary>
            /// <param name="b">Bearing</param>
            /// <returns>True if bearing is found; false otherwise</returns>
            public bool HasPrev(BearingDir b)
            {
                return (Prev & (1 << b.Index)) > 0;
            }

            /// <summary>
            /// Creates an string representation of this object
            /// </summary>
            /// <returns>String representation of this object</returns>
            public override string ToString()
            {
                return $"Length: {Length} Turns: {Turns} Prev: {Prev} FutureQ: {FutureQ}";
            }
        }
        #endregion

        public Point EndPoint { get; set; }
		public Point StartPoint { get; set; }

		public int StartTurns { get; set; }

		/// <summary>
		/// Best known data per point for the current search; FindPath clears it and WalkBack
		/// follows its Prev bits.
		/// </summary>
		Dictionary<Point, NodeData> reachedNodes = new Dictionary<Point, NodeData>();

        public AStarMinimumCornersSearch(int sizeX, int sizeY, IPathAlgorithmPointConverter<Point> converter)
        {
            field = new Field(sizeX, sizeY);
            this.converter = converter;
        }

        public Field PathField
        {
			get { return field; }
        }

        /// <summary>
        /// This order fixes the expansion order and, in WalkBack, which predecessor wins when
        /// several are recorded.
        /// </summary>
        private static readonly BearingDir[] bearings =
		{
			BearingDir.Down,
			BearingDir.Left,
			BearingDir.Up,
			BearingDir.Right
		};

		/// <summary>
		/// isClipped is only ever set to true here, so it accumulates over calls.
		/// </summary>
		public Point GetClippedPoint(System.Windows.Point point, ref bool isClipped)
		{
			return ClipPoint(converter.ConvertTo(point), ref isClipped);
		}

	    /// <summary>
	    /// Blocks both axes at the grid node nearest the drawing point.
	    /// </summary>
	    public void RestrictWalk(System.Windows.Point point)
	    {
		    RestrictWalk(converter.ConvertTo(point));
	    }

        /// <summary>
        /// Every failed search returns this same list instance.
        /// </summary>
        private static List<Point> emptyPoints = new List<Point>();

        public List<Point> FindPath()
        {
            // An end node allowing neither axis cannot be entered, so no search runs.
            if (!field.GetAllowDir(EndPoint.X, EndPoint.Y, 0) &&
                !field.GetAllowDir(EndPoint.X, EndPoint.Y, 1))
                return emptyPoints;

			queue = new AStarPriorityQueue(EndPoint.X, EndPoint.Y);

            reachedNodes.Clear();
			if (!reachedNodes.ContainsKey(StartPoint))
			{
				reachedNodes[StartPoint] = new NodeData { Turns = StartTurns };
			}

			PointNodeData firstNode = new PointNodeData
			{
				Point = StartPoint,
				NodeData = reachedNodes[StartPoint]
			};

			queue.Add(firstNode);

            // Stops when the end is the cheapest queued node, not when it is first added, so
            // routes found meanwhile can still update its data.
            while (!queue.IsEmpty)
            {
                PointNodeData currentNode = queue.Head;
                if (currentNode.Point.Equals(EndPoint))
                    break;

                queue.Pop();
                ExpandNode(currentNode);
            }

            // An exhausted queue means the end was never reached.
            if (queue.IsEmpty)
                return emptyPoints;

			if (queue.MaxLenght > maxLength)
			{
				maxLength = queue.MaxLenght;
			}

			return WalkBack(queue.Head);
        }

        /// <summary>
        /// A known point keeps its data when the new route is longer or has more turns. With equal
        /// turns it only gains another back bearing. With fewer turns its bearings are replaced and
        /// its length and turns overwritten. Only a first visit is queued, so an updated node keeps
        /// its queued weight. Example: stored length 6, turns 2; a length 6 route with 1 turn
        /// replaces it, while a length 7 route is dropped.
        /// </summary>
        private void AddNode(Point point, BearingDir bearing, int length, int turns)
        {
            bool exists = reachedNodes.ContainsKey(point);
            if (!exists)
                reachedNodes[point] = new NodeData();

            var nodeData = reachedNodes[point];

            if (exists)
            {
                if (nodeData.Length < length)
                    return; // задерживаемся на препятствии

                if (nodeData.Turns < turns)
                    return;

                if (nodeData.Turns == turns)
                {
                    nodeData.AddPrev(bearing.GetOpposite());
                    return;
                }

                nodeData.Prev = 0;
            }


            nodeData.Length = length;
            nodeData.Turns = turns;
            nodeData.AddPrev(bearing.GetOpposite());

            if (!exists)
                queue.Add(new PointNodeData {Point = point, NodeData = nodeData});
        }

        /// <summary>
        /// Skips bearings that lead back to a predecessor and steps only when both the current and
        /// the next node allow that bearing's axis. A step adds no turn when a predecessor lies on
        /// the opposite side: reached moving Right (Prev has Left), going Right costs 0 turns and
        /// going Up costs 1. The start has no predecessors, so its first step adds one turn.
        /// </summary>
        private void ExpandNode(PointNodeData node)
        {
            for (int i = 0; i < bearings.Length; i++)
            {
                BearingDir dir = bearings[i];
                if (!node.NodeData.HasPrev(dir))
                {

                    Point nextPoint = node.Point.Next(dir);
                    if (field.GetAllowDir(nextPoint.X, nextPoint.Y, dir.Dir) &&
                        field.GetAllowDir(node.Point.X, node.Point.Y, dir.Dir))
                        AddNode(nextPoint, dir, node.NodeData.Length + 1,
                            node.NodeData.Turns + (node.NodeData.HasPrev(dir.GetOpposite()) ? 0 : 1));
                }
            }
        }

        /// <summary>
        /// Walks thru the path back to the source
        /// </summary>
        /// <param name="n">Start node data and point</param>
        /// <returns>List of path points</returns>
        List<Point> WalkBack(PointNodeData n)
        {
            var path = new List<Point>();
            path.Add(n.Point);

            BearingDir prevBearing = BearingDir.Down;
			// Ends at the start, whose Prev stays 0 because AddNode never overwrites its zero
			// length. While the node can still be left along the last chosen bearing, path[0]
			// slides one step further instead of adding a point, so straight runs shrink to their
			// corners. Example: right 3 then up 2 from (0,0) yields (0,0), (3,0), (3,2).
			while (n.NodeData.Prev > 0)
			{
				// The Count check keeps the first point, the object that keys the end in
				// reachedNodes, from being moved in place.
				if (path.Count > 1 && n.NodeData.HasPrev(prevBearing))
				{
					path[0].Move(prevBearing);
					n = new PointNodeData
					{
						Point = path[0],
						NodeData = reachedNodes[path[0]]
					};
					continue;
				}

				// Down, Left, Up, Right order decides when Prev holds several bearings.
				for (int i = 0; i < bearings.Length; i++)
				{
					var b = bearings[i];
					if (n.NodeData.HasPrev(b))
					{
						prevBearing = b;
						break;
					}
				}

				path.Insert(0, n.Point.Next(prevBearing));

				n = new PointNodeData
				{
					Point = path[0],
					NodeData = reachedNodes[path[0]]
				};
			}

            return path;
		}

		public bool IsOutside(Point point)
		{
			return !field.InField(point.X, point.Y);
		}

        /// <summary>
        /// Clips the value
        /// </summary>
        /// <param name="value">Value to be clipped</param>
        /// <param name="maxValue">Max value</param>
        /// <returns>Clipped value</returns>
        private int GetClipValue(int value, int maxValue)
		{
			// Clamps into 0..maxValue-1: with maxValue 11, -3 becomes 0 and 15 becomes 10.
			int clippedValue = value;
			if (clippedValue < 0)
				clippedValue = 0;
			if (clippedValue >= maxValue)
				clippedValue = maxValue - 1;

			return clippedValue;
		}

		/// <summary>
		/// Both points are converted and clamped even when false is returned; the shared flag turns
		/// false if either lay outside the grid.
		/// </summary>
		public bool TrySetPathKeyPoints(System.Windows.Point startPoint, System.Windows.Point endPoint)
		{
			bool isClipped = false;
			StartPoint = ClipPoint(converter.ConvertTo(startPoint), ref isClipped);
			EndPoint = ClipPoint(converter.ConvertTo(endPoint), ref isClipped);
            return !isClipped;
		}

        private Point GetClipPoint(Point point)
		{
            int x = GetClipValue(point.X, PathField.SizeX);
			int y = GetClipValue(point.Y, PathField.SizeY);
			return new Point(x, y);
		}

		/// <summary>
		/// direction is an axis, 0 horizontal or 1 vertical, as in BearingDir.Dir.
		/// </summary>
		public void RestrictWalk(int x, int y, int direction)
		{
			PathField.RestrictAllowDir(x, y, direction);
		}

		private void RestrictWalk(Point point)
		{
			PathField.Restrict(point.X, point.Y);
		}

		public void AllowWalk(Point point)
		{
			PathField.Allow(point.X, point.Y);
		}

		private Point ClipPoint(Point point, ref bool isClipped)
		{
			if (IsOutside(point))
			{
				point = GetClipPoint(point);
				isClipped = true;
			}
			return point;
		}
	}
}
