using System;

namespace Melnotro.BOM
{
    public static class NumberExtensions
    {
        /// <summary>Decimal places kept for money amounts (unit prices of parts go below one cent).</summary>
        public const int MoneyDecimals = 4;

        public static bool AlmostEquals(this double value, double other, double tolerance = 1e-9)
        {
            return Math.Abs(value - other) <= tolerance;
        }

        /// <summary>An OLE Automation date (as stored in documents) as a date; null when it is out of range.</summary>
        public static DateTime? ToDateTime(this double oaDate)
        {
            try
            {
                return DateTime.FromOADate(oaDate);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        public static double AsMoney(this double amount)
        {
            return Math.Round(amount, MoneyDecimals, MidpointRounding.AwayFromZero);
        }
    }
}
