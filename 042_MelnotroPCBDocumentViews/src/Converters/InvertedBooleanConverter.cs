/*
 * Negates a bool in both binding directions, so a two-way binding round-trips. Any value that is
 * not a bool, null included, converts to false in either direction, never to true.
 */
using Melnotro.Dxp.Classes;
using System;
using System.Windows.Data;

namespace Melnotro.PCB.DocumentViews.Converters
{
    public class InvertedBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                var val = (bool)value;
                return !val;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                var val = (bool)value;
                return !val;
            }

            return false;
        }
    }
}
