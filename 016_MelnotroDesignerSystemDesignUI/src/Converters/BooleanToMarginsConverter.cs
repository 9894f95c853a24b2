/*
 * Picks one of two Thickness values for a bound Boolean, for margins or padding, and swaps them
 * when the converter parameter reads "Inverted". It works in one direction only, like the integer
 * converter beside it.
 */
namespace Melnotro.Designer.SystemDesign.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    internal class BooleanToMarginsConverter : IValueConverter
    {
        public Thickness TrueValue { get; set; }

        public Thickness FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is treated like false, so FalseValue is returned.
            if (value == null)
            {
                return this.FalseValue;
            }

            var inputValue = (bool)value;

            Parameters convertParameter;
            // Case is ignored, so "inverted" also works. "Normal", a null parameter or unknown
            // text leave the mapping unchanged. Example: with TrueValue 10,0,0,0 and parameter
            // Inverted, a true input returns FalseValue.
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
            // Returning UnsetValue means nothing is transferred back from the target.
            return DependencyProperty.UnsetValue;
        }

        private enum Parameters
        {
            Normal,

            Inverted
        }
    }
}
