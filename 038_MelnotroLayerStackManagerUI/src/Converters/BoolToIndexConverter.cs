/*
 * Maps a bool binding to one of two configurable integers, TrueIndex for true and FalseValue for
 * false. ConvertBack returns true only when the integer equals TrueIndex, so any other number
 * becomes false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.LayerStackManager.UI.Converters
{
    public class BoolToIndexConverter : IValueConverter
    {
        public int TrueIndex { get; set; }
        public int FalseValue { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? TrueIndex : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((int)value == TrueIndex);
        }

        #endregion
    }
}
