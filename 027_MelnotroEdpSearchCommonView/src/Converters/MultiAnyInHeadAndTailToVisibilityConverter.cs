/*
 * Multi-binding converter that reports visible when at least one of the leading values is true and
 * the last value is also true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Melnotro.Controls.Wpf.Converters;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public class MultiAnyInHeadAndTailToVisibilityConverter : VisibilityConverterBase, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values count as false. With {false, true, true} the result is true and with
            // {true, false} it is false. A single value leaves the head empty, so the result is
            // false. An empty array gives Take(-1), which yields nothing, so Last is never
            // reached.
            var result = values.Take(values.Length - 1).Any(value => value is bool && (bool)value)
                            ? values.Last() is bool && (bool)values.Last()
                            : false;

            return ToVisibility(result, parameter);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
