/*
 * Shows a confidence fraction as a 0–10 score string for display. 0.74 becomes "7", the same
 * rounding the drawing-brush converter uses for its colour. The conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.Edp.PartSearch.Views.Common.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public sealed class ConfidenceTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double, or the unboxing cast throws.
            return (System.Convert.ToInt32((double)value *10)).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
