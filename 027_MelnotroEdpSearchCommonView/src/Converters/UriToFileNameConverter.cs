/*
 * Shows the last path segment of a Uri or of an absolute URI string, such as a file name. Any
 * other value gives an empty string.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    [ValueConversion(typeof(object), typeof(string))]
    public sealed class UriToFileNameConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stringValue = value as string;
            Uri uri;
            if (string.IsNullOrEmpty(stringValue))
            {
                uri = value as Uri;
                if (uri != null)
                    return uri.Segments.Last();
                return string.Empty;
            }

            if (!Uri.TryCreate(stringValue, UriKind.Absolute, out uri))
                return string.Empty;
            return uri.Segments.Last();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
