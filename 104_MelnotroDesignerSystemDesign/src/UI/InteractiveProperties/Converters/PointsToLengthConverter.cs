/*
 * Converts lengths between points and millimetres or mils for two separate MeasurementSystem
 * enums, with an identical pair of overloads for each. Any value other than Metric is treated as
 * mils.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Rt_SystemDesign;
using MeasurementSystem = Melnotro.Designer.SystemDesign.Interfaces.Units.MeasurementSystem;

#pragma warning disable 1591
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    public static class PointsToLengthConverter
    {
        /// <summary>
        /// Applies when callers pass no precision, giving three decimals by default. A precision
        /// outside 0 to 15 makes Math.Round throw.
        /// </summary>
        private const int DefaultPrecision = 3;
        public static double ConvertTo(double points, MeasurementSystem measurementSystem, int? precision)
        {
            var lengthInMeasurementSystem = measurementSystem == MeasurementSystem.Metric
                ? MeasurementUnitsHelper.PointsToMms(points)
                : MeasurementUnitsHelper.PointsToMils(points);
            // Example: with precision null, a result of 1.23456 mm is returned as 1.235.
            return Math.Round(lengthInMeasurementSystem, precision ?? DefaultPrecision);
        }

        public static double ConvertTo(double points, Rt_SystemDesign.MeasurementSystem measurementSystem, int? precision)
        {
            var lengthInMeasurementSystem = measurementSystem == Rt_SystemDesign.MeasurementSystem.Metric
                ? MeasurementUnitsHelper.PointsToMms(points)
                : MeasurementUnitsHelper.PointsToMils(points);
            return Math.Round(lengthInMeasurementSystem, precision ?? DefaultPrecision);
        }

        public static double ConvertFrom(double length, Rt_SystemDesign.MeasurementSystem measurementSystem)
        {
            var value = measurementSystem == Rt_SystemDesign.MeasurementSystem.Metric
                ? MeasurementUnitsHelper.MmsToPoints(length)
                : MeasurementUnitsHelper.MilsToPoints(length);

            // Points are rounded to whole numbers with Math.Round's default banker's rounding, so
            // 2.5 becomes 2 and 3.5 becomes 4; fractional points are lost on the way back.
            return Math.Round(value);
        }

        public static double ConvertFrom(double length, MeasurementSystem measurementSystem)
        {
            var value = measurementSystem == MeasurementSystem.Metric
                ? MeasurementUnitsHelper.MmsToPoints(length)
                : MeasurementUnitsHelper.MilsToPoints(length);

            return Math.Round(value);
        }
    }
}
