/*
 * Turns a column width into a compact-mode flag for binding: true when the width is at most
 * CompactModeMaxWidth, false when wider, and null when the width is NaN.
 */
using System;
using System.Globalization;
using System.Windows.Data;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public class CompactModeConverter : IValueConverter
    {
        public int CompactModeMaxWidth { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unchecked cast means a null or non-double value throws here. For example, width
            // 120 with CompactModeMaxWidth 150 gives true, and 150 also gives true because the
            // test is inclusive.
            var columnWidth = (double)value;
            if (double.IsNaN(columnWidth))
            {
                return null;
            }
            return columnWidth <= CompactModeMaxWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
