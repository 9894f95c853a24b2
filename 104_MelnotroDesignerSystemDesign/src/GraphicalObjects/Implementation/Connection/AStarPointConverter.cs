/*
 * Maps drawing coordinates to grid nodes and back. ConvertTo subtracts the margin, divides by
 * gridSize and rounds with Math.Round's default to-even rule; ConvertBack multiplies and adds the
 * margin. A round trip snaps to the nearest node: with gridSize 10 and margin 5, 37 gives 3 and
 * then 35, while 30 (2.5) gives 2.
 */
using System;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
	public class AStarPointConverter : IPathAlgorithmPointConverter<Connection.AStarMinimumCornersSearch.Point>
    {
        private readonly Point margins;
		private readonly double gridSize;

		public AStarPointConverter(double gridSize, Point margins)
		{
		    this.margins = margins;
		    this.gridSize = gridSize;
		}

		private int ToInt(double value, double margin)
		{
			return (int) Math.Round((value - margin) / gridSize, 0);
		}

        public Connection.AStarMinimumCornersSearch.Point ConvertTo(Point point)
        {
            return new Connection.AStarMinimumCornersSearch.Point(ToInt(point.X, margins.X), ToInt(point.Y, margins.Y));
        }

        public Point ConvertBack(Connection.AStarMinimumCornersSearch.Point point)
        {
            return new Point(point.X * gridSize + margins.X, point.Y * gridSize + margins.Y);
        }
    }
}
