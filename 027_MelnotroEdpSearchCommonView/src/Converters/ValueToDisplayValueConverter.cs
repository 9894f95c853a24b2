using System;
using System.Diagnostics;
using System.Globalization;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Search.Common.View.ViewModels;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public static class ValueToDisplayValueConverter
    {
        /// <summary>
        /// A fixed culture keeps number formatting identical on all machines.
        /// </summary>
        private static readonly CultureInfo CultureInfo = CultureInfo.GetCultureInfo("en");

        public static string Convert(double? value, IDimUnit unit)
        {
            // null value means there is no value. No point in showing anything.
            if (value == null)
                return null;

            // null unit means unitless. We only show the value.
            if (unit == null)
                return value.ToString();

            try  // DimValue does not really like dealing with unknown units
            {
                // Unknown units bypass DimValue and are shown with a space between value and
                // designator.
                if (unit.IsUnkown())
                    return $"{value} {unit.Designator}";

                return Convert(new DimValue(value.Value, unit.Id));
            }
            catch (Exception exc)
            {
                Debug.WriteLine("exc: {0}", exc.Message);
                // The fallback joins value and designator without a space.
                return $"{value}{unit.Designator}";
            }
        }

        public static string Convert(DimValue value)
        {
            switch (value.DimUnit.Dimension)
            {
                case Dimension.Efficiency:
                    return GetPercentageDisplayValue(value);

                case Dimension.Angle:
                    var angleValue = value.ConvertTo(AngleUnit.DegMinSec);  // We need to convert to a specific unit because 
                    return angleValue.ToString(CultureInfo); // the AutoSelectUnit shows arc minutes instead of degrees

                default:
                    var defaultValue = value.AutoSelectUnit(value.DimUnit.System);
                    return defaultValue.ToString(CultureInfo);
            }
        }

        private static string GetPercentageDisplayValue(DimValue dimValue)
        {
            // The magnitude decides the unit, so negative values behave like positive ones.
            var absoluteValue = Math.Abs(dimValue.ToStandardUnit().Value);
            // Below 0.001 in standard units (0.1 %) the value is shown in ppm, for example 0.0005
            // as 500 ppm.
            var resultValue = dimValue.ConvertTo(absoluteValue < 0.001
                                          ? RelativeUnit.PartsPerMillion
                                          : RelativeUnit.Percent);

            return resultValue.ToString(CultureInfo);
        }
    }
}
