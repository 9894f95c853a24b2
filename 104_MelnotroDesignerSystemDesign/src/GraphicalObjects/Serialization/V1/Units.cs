/*
 * Extension methods that return their argument unchanged, so 12.5.PointsData() and
 * 12.5.AngleDegreesData() both yield 12.5.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	static class Units
	{
		public static double PointsData(this double points)
		{
			return points;
		}

		public static double AngleDegreesData(this double points)
		{
			return points;
		}
	}
}
