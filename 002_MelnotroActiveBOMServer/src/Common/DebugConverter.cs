/*
 * A value converter whose Convert and ConvertBack both throw NotSupportedException. Any binding
 * that uses it throws as soon as a value is converted in either direction.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class DebugConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
