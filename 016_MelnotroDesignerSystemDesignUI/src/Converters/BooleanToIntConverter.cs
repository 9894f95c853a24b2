/*
 * Maps a bound Boolean to one of two integers set on the converter, and swaps them when the
 * converter parameter reads "Inverted"; it only converts toward the target, since ConvertBack
 * supplies no value.
 */
namespace Melnotro.Designer.SystemDesign.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class BooleanToIntConverter : IValueConverter
    {
        public int TrueValue { get; set; }

        public int FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source value gives FalseValue, whatever the parameter is.
            if (value == null)
            {
                return this.FalseValue;
            }

            var inputValue = (bool)value;

            Parameters convertParameter;
            // Parsing ignores case. A null parameter or unrecognized text fails to parse and falls
            // through to the plain mapping below, and "Normal" gives the same result. Example:
            // with TrueValue 1, FalseValue 0 and parameter "inverted", true returns 0.
            if (Enum.TryParse((string)parameter, true, out convertParameter))
            {
                return convertParameter == Parameters.Inverted
                           ? inputValue ? this.FalseValue : this.TrueValue
                           : inputValue ? this.TrueValue : this.FalseValue;
            }

            return inputValue ? this.TrueValue : this.FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding engine there is no value to write back to the source.
            return DependencyProperty.UnsetValue;
        }

        private enum Parameters
        {
            Normal,

            Inverted
        }
    }
}
