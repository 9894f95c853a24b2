/*
 * Returns true only for a double strictly greater than MaxWidth. For example, with MaxWidth 200,
 * 200.5 gives true, while 200.0, NaN, null or an int value give false.
 */
using System;
using System.Windows.Data;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public class WidthToBoolConverter : IValueConverter
    {
        public double MaxWidth { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double && (double)value > MaxWidth)
            {
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // UnsetValue tells the binding that no value is produced on the way back.
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
