using System;
using System.ComponentModel;
using System.Globalization;

namespace Melnotro.Data.Dimensional
{
    /// <summary>
    /// Converts typed values (such as <see cref="LengthValue"/>) from values of their dimension
    /// (<see cref="DimValue"/> and the other typed values) and from text.
    /// </summary>
    public class DimValueTypeConverter : TypeConverter
    {
        private readonly Type type;

        public DimValueTypeConverter(Type type)
        {
            this.type = type;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || typeof(IDimValue).IsAssignableFrom(sourceType) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
                return type.GetMethod("Parse", new[] { typeof(string), typeof(IFormatProvider) }).Invoke(null, new object[] { text, culture ?? CultureInfo.InvariantCulture });
            if (value is IDimValue dimValue)
            {
                if (dimValue.GetType() == type)
                    return dimValue;
                var op = type.GetMethod("op_Explicit", new[] { typeof(DimValue) });
                try
                {
                    return op.Invoke(null, new object[] { dimValue.ToDimValue() });
                }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
                {
                    throw e.InnerException;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is IFormattable formattable)
                return formattable.ToString(null, culture ?? CultureInfo.InvariantCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
