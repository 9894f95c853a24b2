/*
 * Converts a bool into one of two brushes set as properties, for one-way bindings. True gives
 * TrueValue; false, null or any non-bool gives FalseValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Melnotro.Simulation.Common.DocumentViews.Views.Converters
{
    public class BooleanToBrushConverter : IValueConverter
    {
        public SolidColorBrush TrueValue { get; set; }
        public SolidColorBrush FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            switch (value)
            {
                case bool boolValue:
                    return boolValue ? TrueValue : FalseValue;

                // Null and values of any other type fall back to FalseValue instead of throwing.
                case null:
                default:
                    return FalseValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Returning UnsetValue means a two-way binding writes nothing back to the source.
            return DependencyProperty.UnsetValue;
        }
    }
}
