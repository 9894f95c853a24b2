/*
 * Helpers for millimetres and inches: the millimetres per unit, a rounded display string and an
 * abbreviation. Any other Units value throws ArgumentException.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    public static class UnitsExtensions
    {
        public static double GetMillimetresPerUnit(this Units units)
        {
            switch (units)
            {
                case Units.Millimetres: return 1.0;
                case Units.Inches: return 25.4;
            }
            throw new ArgumentException($"{nameof(units)}");
        }

        public static string GetRoundedString(this Units units, double val, int decimalPlaces)
        {
            // Larger units get extra decimal places. For inches, floor(log10 25.4) is 1, so 3
            // places becomes N4 and 25.4 mm shows as 1.0000.
            int decimalPlacesRequired = decimalPlaces + (int)Math.Floor(Math.Log10(GetMillimetresPerUnit(units)));

            return (val / GetMillimetresPerUnit(units)).ToString($"N{decimalPlacesRequired}");
        }

        public static string GetAbbreviation(this Units units)
        {
            switch (units)
            {
                case Units.Millimetres: return "mm";
                case Units.Inches: return "in";
            }
            throw new ArgumentException($"{nameof(units)}");
        }
    }
}
