/*
 * Routes a connection between the first and last stop points along grid lines while avoiding
 * rectangular obstacles. Stop positions and obstacles are snapped to a grid of gridSize cells
 * offset by margins and marked on a JumpPointSearch field, which is then searched. The resulting
 * cells are mapped back to positions and framed by the original stop points. The field is created
 * once per finder and cleared at the start of each FindPath, so repeated calls reuse it, and Grid
 * exposes it after a search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public class JumpPointPathFinder : IPathFinder
    {
        private readonly double gridSize;
        private readonly double height;
        private readonly Point margins;
        private readonly double width;

        private JumpPointSearch jps;

        /// <summary>
        /// Only the first and last stop points are used for routing, and FindPath's First() throws
        /// if there are none.
        /// </summary>
        public JumpPointPathFinder(IEnumerable<CornerPointItem> stopPoints, Rect[] obstacles, double gridSize, Point margins,
            double width, double height)
        {
            StopPoints = stopPoints.ToArray();
            Obstacles = obstacles;
            this.gridSize = gridSize;
            this.margins = margins;
            this.width = width;
            this.height = height;
        }

        public JumpPointSearch.Grid Grid { get; private set; }

        public Rect[] Obstacles { get; set; }

        public CornerPointItem[] StopPoints { get; set; }

        private JumpPointSearch Jps
        {
            get
            {
                if (jps == null)
                {
                    jps = new JumpPointSearch();

                    // One cell per grid step plus one so both edges are included: width 100 with
                    // gridSize 10 gives 11 columns, indexes 0 to 10.
                    jps.Field.Create((int)(width / gridSize) + 1, (int)(height / gridSize) + 1);
                }
                return jps;
            }
        }

        public PathFindResult FindPath()
        {
            Jps.Clear();

            // calculate gridSize points
            var startPoint = StopPoints.First();
            var endPoint = StopPoints.Last();
            var intStartPoint = ToIntPoint(startPoint.Position);
            var intEndPoint = ToIntPoint(endPoint.Position);
            // The search runs between the cells one grid step out along each stop's direction;
            // with a zero direction this is the stop's own cell.
            var intStartPoint1 = ToIntPoint(startPoint.Position + startPoint.Direction*gridSize);
            var intEndPoint1 = ToIntPoint(endPoint.Position + endPoint.Direction*gridSize);

            // prevent to make p-line with rotating corners
            if (!startPoint.Direction.IsZero(double.Epsilon))
            {
                // A stop with a direction has its own cell blocked, so the route cannot pass back
                // through it and must leave along the direction; the stop point itself is added to
                // the path afterwards.
                Jps.Field.SetNode(new JumpPointSearch.Node
                {
                    X = intStartPoint.X,
                    Y = intStartPoint.Y,
                    IsWalkableHorizontal = false,
                    IsWalkableVertical = false
                });
            }
            if (!endPoint.Direction.IsZero(double.Epsilon))
            {
                Jps.Field.SetNode(new JumpPointSearch.Node
                {
                    X = intEndPoint.X,
                    Y = intEndPoint.Y,
                    IsWalkableHorizontal = false,
                    IsWalkableVertical = false
                });
            }

            if (Obstacles != null)
            {
                foreach (var obstacle in Obstacles)
                {
                    var topLeft = ToIntPoint(obstacle.TopLeft);
                    var bottomRight = ToIntPoint(obstacle.BottomRight);

                    for (int i = topLeft.X; i <= bottomRight.X; i++)
                    {
                        for (int j = topLeft.Y; j <= bottomRight.Y; j++)
                        {
                            var isGridCorner = (i == topLeft.X && j == topLeft.Y) || (i == bottomRight.X && j == bottomRight.Y);

                            // Every cell from the snapped top-left to bottom-right is marked, and
                            // a filled rectangle blocks both axes. A zero-width obstacle, a
                            // vertical line, stays walkable vertically so a route may run along it
                            // but not cross it, and a zero-height one does the same horizontally.
                            // The two snapped corner cells are blocked on both axes.
                            var verticalWalk = obstacle.Left == obstacle.Right && !isGridCorner;
                            var horizontalWalk = obstacle.Top == obstacle.Bottom && !isGridCorner;

                            // prevent to make p-line with rotating corners
                            jps.Field.SetNode(i, j, horizontalWalk, verticalWalk);
                        }
                    }
                }
            }
            
            // The first and last step nodes are forced walkable after obstacles are applied, otherwise an
            // obstacle touching an endpoint would make the search start or end on a blocked node.
            Jps.Field.SetNode(new JumpPointSearch.Node
            {
                X = intStartPoint1.X,
                Y = intStartPoint1.Y,
                IsWalkableHorizontal = true,
                IsWalkableVertical = true
            });
            Jps.Field.SetNode(new JumpPointSearch.Node
            {
                X = intEndPoint1.X,
                Y = intEndPoint1.Y,
                IsWalkableHorizontal = true,
                IsWalkableVertical = true
            });


            // StartSearch returns cells ordered from the end cell back to the start cell, so
            // Reverse puts them in start-to-end order before each is mapped back to a position.
            var intPoints =
                Jps.StartSearch(intStartPoint1.X, intStartPoint1.Y, intEndPoint1.X, intEndPoint1.Y)
                    .Reverse()
                    .Select(p => new CornerPointItem { Position = ToGridPoint(p) })
                    .ToArray();

            // make sound path
            var path = new List<CornerPointItem>();
            // With no route found, the path is a direct segment between the two stop points.
            if (intPoints.Length == 0)
            {
                path.Add(StopPoints.First());
                path.Add(StopPoints.Last());
            }
            else
            {
                // Stops with a direction are placed before and after the grid cells, so the first
                // and last segments run along those directions; stops without one are represented
                // only by their snapped grid cell.
                if (!startPoint.Direction.IsZero(double.Epsilon))
                    path.Add(startPoint);

                path.AddRange(intPoints);

                if (!endPoint.Direction.IsZero(double.Epsilon))
                    path.Add(endPoint);
            }

            Grid = Jps.Field;
            // IgnoredObstacles is false for every result from this method.
            return new PathFindResult(false, path);
        }

        private Point ToGridPoint(JumpPointSearch.Point point)
        {
            // Inverse of ToIntPoint: cell 3 with gridSize 10 and margin 5 maps to 35.
            return new Point(point.X*gridSize + margins.X, point.Y*gridSize + margins.Y);
        }

        private int ToInt(double value, double margin)
        {
            // Rounds to the nearest cell: 37 with margin 5 and gridSize 10 gives 3.2, so cell 3.
            // Math.Round uses banker's rounding by default, so an exact 2.5 goes to cell 2.
            return (int) Math.Round((value - margin)/gridSize, 0);
        }

        private JumpPointSearch.Point ToIntPoint(Point point)
        {
            return new JumpPointSearch.Point
            {
                X = ToInt(point.X, margins.X),
                Y = ToInt(point.Y, margins.Y)
            };
        }
    }
}
