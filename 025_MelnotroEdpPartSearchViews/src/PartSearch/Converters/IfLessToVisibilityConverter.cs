using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    /// <summary>
    /// Converts double into <see cref="Visibility"/>.
    /// If double is less than parameter, returns <see cref="Visibility.Collapsed"/>.
    /// Usage:
    /// To collapse/stretch.
    /// </summary>
    [ValueConversion(typeof(double), typeof(Visibility))]
    public sealed class IfLessToVisibilityConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

            // Null input or no parameter gives null rather than a visibility.
            if (value == null || parameter == null) {
                return null;
            }

            double intValue;
            if (!TryParseToDouble(value, out intValue)) {
                throw new Exception(string.Format("Value must be a {0} parsing", typeof(double)));
            }

            double compareToValue;
            if (!TryParseToDouble(parameter, out compareToValue)) {
                throw new Exception(string.Format("Parameter must be a {0} parsing", typeof(double)));
            }

            // Equal values stay visible; for example 3 with parameter 3 is Visible, 2.5 is
            // Collapsed.
            return intValue < compareToValue ? Visibility.Collapsed : Visibility.Visible;
        }

        private static bool TryParseToDouble(object arg, out double parsed) {
            //использован pattern matching, чтобы случай с null был обработан в последнем else
            switch (arg) {
                case double doubleArg:
                    parsed = doubleArg;
                    return true;
                case int intArg:
                    parsed = intArg;
                    return true;
                case string strArg:
                    // Parses with the invariant culture first, so a "0.5" parameter works where
                    // the decimal separator is a comma, then falls back to the current culture.
                    return double.TryParse(strArg, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed)
                        || double.TryParse(strArg, out parsed);
            }

            // Anything else, null included, fails parsing and makes Convert throw.
            parsed = 0;
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return DependencyProperty.UnsetValue;
        }
    }
}
