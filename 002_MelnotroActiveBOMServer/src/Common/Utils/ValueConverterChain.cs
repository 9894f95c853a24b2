using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Melnotro.ActiveBOM.Server.Common.Utils
{
    /// <summary>
    /// Converter which enables you to combine several value converters together and use them as single value converter. 
    /// This class cannot be used to convert from last value to the first one.
    /// </summary>
    public class ValueConverterChain : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Applies converters in list order, passing each result to the next. An empty chain
            // returns the input unchanged.
            return this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Converter which enables you to combine several value converters together and use them as single value converter.
    /// This class cannot be used to convert from last value to the first one.
    /// </summary>
    /// <remarks>Only the first element in the chain must be IMultiValueConverter, other could be both.</remarks>
    public class MultiInletValueConverterChain : List<object>, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty chain, or a first element that is not a multi-value converter, throws
            // InvalidOperationException.
            if (Count < 1) throw new InvalidOperationException();
            
            var firstConverter = this[0] as IMultiValueConverter;
            if (firstConverter == null) throw new InvalidOperationException();

            object result = firstConverter.Convert(values, targetType, parameter, culture);
            if(Count == 1) return result;

            var valueConverterChain = new ValueConverterChain();
            // Every later element must be an IValueConverter, or Cast throws during enumeration.
            valueConverterChain.AddRange(this.Skip(1).Cast<IValueConverter>());
            
            return valueConverterChain.Convert(result, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
