/*
 * Turns an enum property into a check state: true when it equals the parameter. Checking writes
 * the parameter back, and unchecking writes nothing.
 */
using System;
using System.Windows.Data;

namespace MultiBoardAssembly.DocumentPanel.Converters
{
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A string parameter never equals an enum value, so pass the typed value.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}
