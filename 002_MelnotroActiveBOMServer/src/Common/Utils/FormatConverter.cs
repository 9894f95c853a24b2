/*
 * Formats a bound value into text using the composite Format string, with the value as argument
 * {0}, for one-way bindings. Example: "{0:N2} mm" turns 3.14159 into "3.14 mm", with a
 * culture-dependent decimal mark. Format can be set only through the constructor.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Melnotro.ActiveBOM.Server.Common.Utils
{
    [ValueConversion(typeof(object), typeof(String))]
    public class FormatConverter : MarkupExtension, IValueConverter
    {
        public string Format { get; }

        public FormatConverter(string format)
        {
            Format = format;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format(culture, Format, value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
