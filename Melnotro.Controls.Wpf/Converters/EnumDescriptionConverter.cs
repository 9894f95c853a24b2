using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.Controls.Wpf.Converters
{
    /// <summary>Shows an enum value by its Description (or Display) attribute.</summary>
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Enum e ? EnumHelper.GetDisplayValue(e) : value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
