/*
 * A multi-value converter that forwards Convert to the Method delegate. ProvideValue returns the
 * instance itself, so it can be written inline in XAML. Method must be set before conversion, or
 * InvalidOperationException is thrown, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Melnotro.ActiveBOM.Server.Common.Utils
{
    public class DelegateMultiValueConvertor : MarkupExtension, IMultiValueConverter
    {
        object IMultiValueConverter.Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Method == null) throw new InvalidOperationException();
            return Method(value, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public Func<object[], Type, object, CultureInfo, object> Method { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
