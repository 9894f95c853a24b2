/*
 * Holds a found route as its ordered points plus its search score. The parameterless form is an
 * empty path with score zero.
 */
using Melnotro.Sch.Core.Design;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Router
{
	public class RoutePath
    {
		public List<Point> Points { get; }
		public int Score { get; }

		public RoutePath(List<Point> points, int score)
		{
			Points = points;
            Score = score;
        }

		public RoutePath() : this(new List<Point>(), 0)
		{

		}
    }
}
