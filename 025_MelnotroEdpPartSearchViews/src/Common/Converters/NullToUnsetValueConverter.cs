/*
 * Maps a null binding value to DependencyProperty.UnsetValue. The binding then falls back to its
 * FallbackValue or the property default. Other values pass through unchanged, and the converter
 * only works one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.Edp.PartSearch.Views.Common.Converters
{
    public class NullToUnsetValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
