using System;
using System.Globalization;
using System.Windows.Data;

namespace Melnotro.Edp.ComponentSearch.View.Converters
{
    /// <summary>
    /// An <see cref="IValueConverter"/> implementation which can convert a model value to ViewModel one.
    /// </summary>
    /// <remarks>
    /// Currently designed for such issues in ComponentSearch UI since it is the only thing to be done with.
    /// <para />
    /// If you need it to transfer another type of values - please, update it or extend with templated version of class.
    /// </remarks>
    public class ChangeValueIfConverter : IValueConverter
    {
        /// <summary>
        /// Source value (even for back converting via <see cref="ConvertBack"/>
        /// </summary>
        public object IfValue { get; set; }

        /// <summary>
        /// Destination value (even for back converting via <see cref="ConvertBack"/>
        /// </summary>
        public object ReplacementValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Equality uses object.Equals, so a boxed value matches an equal IfValue of the same
            // type, and null matches a null IfValue.
            if (Equals(value, IfValue))
                return ReplacementValue;

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inverse of Convert: ReplacementValue maps back to IfValue and anything else passes
            // through, so the pair round-trips one value.
            if (Equals(value, ReplacementValue))
                return IfValue;

            return value;
        }
    }
}
