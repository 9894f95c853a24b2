/*
 * One-way WPF converter that looks the bound value up in the Dictionary property. A null value or
 * a missing key converts to null, and ConvertBack always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class DictionaryConverter : IValueConverter
    {
        public Dictionary<object, object> Dictionary { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result;
            // A null value returns before the lookup, but any other value needs Dictionary to be
            // set.
            if (value == null || !Dictionary.TryGetValue(value, out result))
                return null;
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
