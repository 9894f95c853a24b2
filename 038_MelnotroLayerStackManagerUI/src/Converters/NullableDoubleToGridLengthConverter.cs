/*
 * Converts a nullable double to a GridLength: a value gives a pixel length of that size, and null
 * falls back to a length parsed from the converter parameter. ConvertBack returns only the numeric
 * part.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.LayerStackManager.UI.Converters
{
    public class NullableDoubleToGridLengthConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                return new GridLength((double)value);
            }

            // The parameter "2*" gives a 2-star length, "40" a pixel length of 40.
            var gridLength = default(GridLength?);
            var input = parameter != null ? parameter.ToString() : null;
            if (!string.IsNullOrEmpty(input))
            {
                var gridUnitType = GridUnitType.Pixel;
                var num = input.IndexOf('*');
                if (num >= 0)
                {
                    gridUnitType = GridUnitType.Star;
                    // Everything from the first star on is cut off, so "2*" parses as 2, while a
                    // bare "*" leaves an empty string that fails to parse.
                    input = input.Remove(num);
                }

                double doubleResult;
                // TryParse here uses the current culture, not the converter's culture argument.
                if (double.TryParse(input, out doubleResult))
                {
                    gridLength = new GridLength(doubleResult, gridUnitType);
                }
            }

            // A null value with a missing or unparsable parameter returns UnsetValue.
            return gridLength.HasValue
                ? (object) gridLength.GetValueOrDefault()
                : DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((GridLength)value).Value;
        }
        #endregion
    }
}
