/*
 * Formats a length in points as text in millimetres or mils with a unit suffix, and parses such
 * text back into whole points. PointsToLengthConverter does the unit math in both directions.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Rt_SystemDesign;

#pragma warning disable 1591
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    public static class DimensionToUnitValueConverter
    {
        public static string ConvertTo(double length, Rt_SystemDesign.MeasurementSystem measurementSystem, int? precision)
        {
            var value = PointsToLengthConverter.ConvertTo(length, measurementSystem, precision);
            // The "##.0000" pattern prints four decimals and drops a leading zero, so 12.35 in
            // metric becomes "12.3500mm" and 0.5 becomes ".5000mm".
            return $"{value:##.0000}{GetUnitNameByMeasurementSystem(measurementSystem)}";
        }

        private static string GetUnitNameByMeasurementSystem(Rt_SystemDesign.MeasurementSystem measurementSystem)
        {
            return measurementSystem == Rt_SystemDesign.MeasurementSystem.Metric ? "mm" : "mil";
        }

        public static double ConvertFrom(string value, Rt_SystemDesign.MeasurementSystem measurementSystem)
        {
            Regex letterRegex = new Regex("[a-zA-Z/]");
            // Letters are removed, so any typed unit is ignored and measurementSystem alone
            // decides the scale: "12.5 mm" and "12.5 mil" both parse as 12.5.
            string entry = letterRegex.Replace(value, "");

            entry = entry.Trim(new[] { ' ' });
            if (string.IsNullOrEmpty(entry) || string.IsNullOrWhiteSpace(entry))
            {
                return 0;
            }

            entry = entry.Replace(",", ".");

            double length;
            if (double.TryParse(entry, NumberStyles.Any, CultureInfo.InvariantCulture, out length))
            {
                return PointsToLengthConverter.ConvertFrom(length, measurementSystem);
            }

            return 0;
        }
    }
}
