/*
 * Returns a thousandth of value floored at 1e-14: 5 gives 0.005; zero or negatives give 1e-14.
 */
namespace Melnotro.Edp.Search.Common.Interfaces.Utils
{
	public static class DoublePrecisionHelper
	{
		private const double MinimalPrecision = 1e-14;

		public static double GetPrecision(double value)
		{
			var precision = value / 1000;
			return precision < MinimalPrecision ? MinimalPrecision : precision;
		}
	}
}
