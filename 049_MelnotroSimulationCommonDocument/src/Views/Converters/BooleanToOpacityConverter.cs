/*
 * Converts a bool into opacity for one-way bindings: true gives fully opaque 1.0 and false gives
 * dimmed 0.25.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.Simulation.Common.DocumentViews.Views.Converters
{
    public class BooleanToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // The value must be a bool, because the unboxing cast throws on null or any other
            // type.
            return (bool) value ? 1.0 : 0.25;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // ConvertBack throws, so only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
}
