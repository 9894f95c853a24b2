/*
 * Maps a bool to the Wait cursor (true) or Arrow cursor (false) for WPF bindings, and maps a
 * cursor back to true only when it is Cursors.Wait.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace Melnotro.Edp.ComponentSearch.View.Converters
{
    /// <summary>
    /// Value converter that converts bool to cursor and back.
    /// </summary>
    public class BoolToCursorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null)
            {
                return false;
            }

            // The cast throws unless the bound value is a bool.
            return (bool)value ? Cursors.Wait : Cursors.Arrow;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cursor = value as Cursor;
            // A null value or a non-cursor value gives false, as does any other cursor.
            return cursor != null && cursor == Cursors.Wait;
        }
    }
}
