/*
 * Turns a paste count into context-menu text for a WPF binding. A count of zero or less gives the
 * plain paste label, and any positive count is formatted into the counted label. Converting back
 * is not supported.
 */
namespace Melnotro.PCBLIB.DocumentViews.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using Melnotro.PCBLIB.DocumentViews.Properties;

    [ValueConversion(typeof(int), typeof(string))]
    class ContextMenuItemPasteTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int pasteCount = (int)value;
            if (pasteCount <= 0)
            {
                return Resources.MenuItem_Paste;
            }

            return string.Format(Resources.MenuItem_PasteFormatString, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
