/*
 * Multi-binding converter that reports visible when the first value is true and at least one later
 * value is true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Melnotro.Controls.Wpf.Converters;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public class MultiHeadAndAnyInTailToVisibilityConverter : VisibilityConverterBase, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool values count as false. {true, false, true} gives true, while {false, true}
            // or a lone {true} gives false. An empty array gives false because FirstOrDefault
            // returns null.
            var result = values.FirstOrDefault() is bool
                         && (bool)values.FirstOrDefault()
                         && values.Skip(1).Any(x => x is bool && (bool)x);

            return ToVisibility(result, parameter);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
