using System;
using System.Windows.Data;
using System.Windows.Markup;
using Melnotro.BOM;


namespace Melnotro.BOM.Common.UI.Utils
{
    /// <summary>
    /// Replaces the simple [...] style of binding that is an extension, with a style of param
    /// that has better escaping (and splitting of P=V pairs) for the purpose of binding a ColumnBase' DisplayExpression
    /// </summary>
    public class IndexerBindingConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The lambda puts '^', the property path escape character, before each ',', '[' and ']',
        /// so a name containing them stays a single indexer argument instead of being split or
        /// closing the brackets early.
        /// </summary>
        public static string EscapeParameter(string parameter)
        {
            return parameter.ReplaceEx(s => "^" + s, ",", "[", "]");
        }

        /// <summary>
        /// The value must be a non-null string. Null throws ArgumentNullException and any other
        /// type fails the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            var variable = EscapeParameter((string)value);
            var path = $"[{variable}]";
            return new Binding(path);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension, with no
        /// resource declared.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
