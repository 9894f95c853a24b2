/*
 * Converts a grid length into a size ratio. Star lengths return their star value, Auto returns the
 * caller's default, and any other unit type throws ArgumentException.
 */
namespace Melnotro.PCBLIB.DocumentViews.Helpers
{
    using System;
    using System.Windows;

    static class GridLengthExtensions
    {

        public static double GetRatioOrDefault(this GridLength gridLength, double defaultRatio)
        {
            switch (gridLength.GridUnitType)
            {
                case GridUnitType.Auto:
                    return defaultRatio;

                case GridUnitType.Star:
                    return gridLength.Value;

                default:
                    throw new ArgumentException("Unit type should be Star or Auto");
            }
        }


    }
}
