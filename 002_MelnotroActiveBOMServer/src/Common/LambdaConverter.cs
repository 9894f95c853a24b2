using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Data;
using System.Globalization;

namespace Melnotro.ActiveBOM.Server.Common
{
    /// <summary>
    /// A value converter that delegates conversion to given lambda expression.
    /// </summary>
    /// <typeparam name="TIn">Type of the input value.</typeparam>
    public class LambdaConverter<TIn> : IValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaConverter{TIn}"/> class.
        /// </summary>
        public LambdaConverter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LambdaConverter{TIn}"/> class.
        /// </summary>
        /// <param name="conversion">The conversion lambda expression.</param>
        public LambdaConverter(Func<TIn, object, object> conversion)
            : this()
        {
            Conversion = conversion;
        }

        /// <summary>
        /// Gets or sets the conversion lambda expression.
        /// </summary>
        public Func<TIn, object, object> Conversion { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Conversion == null)
                throw new InvalidOperationException("Conversion is not specified (is null)");
            // The value is cast straight to TIn. A value of another type throws, and null throws
            // when TIn is a value type.
            return Conversion((TIn)value, parameter);
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new NotSupportedException();
        }
    }
}
