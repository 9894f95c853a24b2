/*
 * A one-way value converter that forwards Convert to the ConvertMethod delegate. As a markup
 * extension it returns itself, so XAML can use it inline. ConvertMethod must be set before the
 * first conversion, or InvalidOperationException is thrown, and ConvertBack always throws
 * NotSupportedException.
 */
using System.Windows.Markup;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.ActiveBOM.Server.Common.Utils
{
    public class DelegateConvertor : MarkupExtension, IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (ConvertMethod == null) throw new InvalidOperationException();
            return ConvertMethod(value, targetType, parameter, culture);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public Func<object, Type, object, CultureInfo, object> ConvertMethod { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
