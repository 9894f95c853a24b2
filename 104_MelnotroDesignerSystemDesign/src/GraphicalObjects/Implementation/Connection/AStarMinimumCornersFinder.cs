/*
 * Routes a connection between the first and last stop point over a grid and returns its corner
 * points in drawing coordinates. The constructor sizes the grid from width, height and gridSize,
 * and one AStarPointConverter serves both this class and the search. Each pass clears the field,
 * places both ends and blocks the cell behind each directed end. It then stamps obstacles as
 * per-axis restrictions, reopens the end cells and searches. If the first pass yields no points, a
 * second pass runs that ignores clipping and obstacles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using AStarSearchPointBearing = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection.AStarMinimumCornersSearch.BearingDir;
using Point = System.Windows.Point;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
	/// <summary>
	/// Bounds are in drawing coordinates. The two flags say along which axis a path may cross the
	/// area; with both false the area is fully blocked and also counts in the end-point containment
	/// test.
	/// </summary>
	public class ObstacleData
	{
		public System.Windows.Rect Bounds { get; set; }
		public bool IsWalkableHorizontal { get; set; }
		public bool IsWalkableVertical { get; set; }
	    public DrawingDocumentItem Item { get; set; }
	}

    public class AStarMinimumCornersFinder : IPathFinder
	{
        private readonly double gridSize;
		private readonly double height;
		private readonly double width;
		private AStarMinimumCornersSearch pathFindAlgorithm;
		private IPathAlgorithmPointConverter<AStarMinimumCornersSearch.Point> converter;

		public AStarMinimumCornersFinder(IEnumerable<CornerPointItem> stopPoints, ObstacleData[] obstacles, double gridSize, Point margins, double width, double height)
		{
			StopPoints = stopPoints.ToArray();
			Obstacles = obstacles;
			this.gridSize = gridSize;
			this.width = width;
			this.height = height;
            // One more than the whole steps that fit, so both edges get a node: width 100 with
            // gridSize 10 gives 11 columns, indices 0 to 10.
            var sizeX =  (int)(this.width / this.gridSize) + 1;
            var sizeY = (int)(this.height / this.gridSize) + 1;
			converter = new AStarPointConverter(this.gridSize, margins);
            pathFindAlgorithm = new AStarMinimumCornersSearch(sizeX, sizeY, converter);
		}

		public IEnumerable<ObstacleData> Obstacles { get; set; }
		public CornerPointItem[] StopPoints { get; set; }
		private AStarMinimumCornersSearch PathFindAlgorithm
		{
			get { return pathFindAlgorithm; }
		}

		public bool IgnoreEndPointObstacle { get; set; }

		public bool IgnoreStartPointObstacle { get; set; }

	    private void IgnoreStartEndPointObstacle()
	    {
			if (IgnoreStartPointObstacle)
			{
				PathFindAlgorithm.AllowWalk(PathFindAlgorithm.StartPoint);
			}

			if (IgnoreEndPointObstacle)
			{
				PathFindAlgorithm.AllowWalk(PathFindAlgorithm.EndPoint);
			}
		}

	    public PathFindResult FindPath()
		{
            var result = FindPath(false);
            if (result.Path.Any())
		        return result;

            return FindPath(true);
		}

        private PathFindResult FindPath(bool ignoreObstacle)
        {
            CornerPointItem startPoint = StopPoints.First();
            CornerPointItem endPoint = StopPoints.Last();

            // Differing end directions make the search count one turn before the first step.
            // Otherwise StartTurns keeps whatever value it already held.
            if (endPoint.Direction != startPoint.Direction)
            {
                PathFindAlgorithm.StartTurns = 1;
            }

            // Restrictions from an earlier pass would otherwise stay in the shared field.
            PathFindAlgorithm.PathField.ClearField();
            // An end outside the grid is clamped onto it; on the first pass that ends the attempt
            // with an empty result flagged false.
            if (!PathFindAlgorithm.TrySetPathKeyPoints(startPoint.Position, endPoint.Position) &&
                !ignoreObstacle)
                return new PathFindResult(false, new CornerPointItem[0]);

            SetRestrictWalkPointDirection(startPoint);
            SetRestrictWalkPointDirection(endPoint);

            bool isNoPrimitivesObstacles = SetObstaclesWalkable(ignoreObstacle);

            List<AStarMinimumCornersSearch.Point> resultPathPointsList = PathFindAlgorithm.FindPath();

            return new PathFindResult(isNoPrimitivesObstacles, resultPathPointsList.Select(p => new CornerPointItem { Position = converter.ConvertBack(p) }).ToArray());
        }

        /// <summary>
        /// Fully blocks the node at Position minus gridSize times Direction, the neighbour behind a
        /// directed point, so the route cannot arrive from that side. A zero Direction leaves the
        /// field untouched.
        /// </summary>
        private void SetRestrictWalkPointDirection(CornerPointItem point)
		{
			if (!point.Direction.IsZero())
			{
					PathFindAlgorithm.RestrictWalk(point.Position - gridSize * point.Direction);
			}
		}

        /// <summary>
        /// The end cells are reopened before obstacles are stamped, because a back-cell block may
        /// have closed them, and again afterwards, because obstacle bounds may cover them. Returns
        /// true when obstacles were skipped, either because ignoreObstacle was set or because the
        /// end lies in a fully blocked obstacle.
        /// </summary>
        private bool SetObstaclesWalkable(bool ignoreObstacle)
        {
            IgnoreStartEndPointObstacle();
            bool isNoPrimitivesObstacles = ignoreObstacle || IsPointContainsInObstacles(PathFindAlgorithm.EndPoint);

            if (Obstacles != null)
            {
                SetPrimitivesObstaclesWalkable(isNoPrimitivesObstacles);
            }

            IgnoreStartEndPointObstacle();

            return isNoPrimitivesObstacles;
        }

        /// <summary>
        /// Visits every node inside the bounds, edges included. It clears the horizontal bit where
        /// horizontal travel is not allowed and the vertical bit where vertical travel is not
        /// allowed, so both flags false leave the node fully restricted.
        /// </summary>
        private void SetPrimitivesObstaclesWalkable(bool ignoreObstacles)
        {
            if (ignoreObstacles)
                return;

            foreach (var obstacle in Obstacles)
            {
                if (!ignoreObstacles || (obstacle.IsWalkableHorizontal ^ obstacle.IsWalkableVertical))
                {
                    var topLeft = converter.ConvertTo(obstacle.Bounds.TopLeft);
                    var bottomRight = converter.ConvertTo(obstacle.Bounds.BottomRight);

                    int x1 = Math.Min(topLeft.X, bottomRight.X);
                    int x2 = Math.Max(topLeft.X, bottomRight.X);
                    int y1 = Math.Min(topLeft.Y, bottomRight.Y);
                    int y2 = Math.Max(topLeft.Y, bottomRight.Y);
                    for (int x = x1; x <= x2; x++)
                    {
                        for (int y = y1; y <= y2; y++)
                        {
                            if (!obstacle.IsWalkableHorizontal)
                                PathFindAlgorithm.RestrictWalk(x, y, AStarSearchPointBearing.Left.Dir);

                            if (!obstacle.IsWalkableVertical)
                                PathFindAlgorithm.RestrictWalk(x, y, AStarSearchPointBearing.Up.Dir);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only obstacles blocking both axes count, and a node on the bounds edge counts as inside
        /// because the comparisons are inclusive.
        /// </summary>
        private bool IsPointContainsInObstacles(AStarMinimumCornersSearch.Point point)
        {
            foreach (var obstacle in Obstacles)
            {
                if (!obstacle.IsWalkableVertical && !obstacle.IsWalkableHorizontal)
                {
                    var topLeft = converter.ConvertTo(obstacle.Bounds.TopLeft);
                    var bottomRight = converter.ConvertTo(obstacle.Bounds.BottomRight);

                    int x1 = Math.Min(topLeft.X, bottomRight.X);
                    int x2 = Math.Max(topLeft.X, bottomRight.X);
                    int y1 = Math.Min(topLeft.Y, bottomRight.Y);
                    int y2 = Math.Max(topLeft.Y, bottomRight.Y);

                    if (x1 <= point.X && x2 >= point.X && y1 <= point.Y && y2 >= point.Y)
                         return true;
                }
            }

            return false;
        }
    }
}
