using System;

namespace Melnotro.Data.Dimensional
{
    // Dimensionless stack-up properties (dielectric constant, loss tangent) are read with Convert.ChangeType(value, typeof(double)).
    public partial struct DimensionlessValue : IConvertible
    {
        private IConvertible AsConvertible => ToDimValue();

        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) =>
            conversionType == typeof(DimensionlessValue) ? this : AsConvertible.ToType(conversionType, provider);
        double IConvertible.ToDouble(IFormatProvider provider) => value;
        decimal IConvertible.ToDecimal(IFormatProvider provider) => AsConvertible.ToDecimal(provider);
        float IConvertible.ToSingle(IFormatProvider provider) => AsConvertible.ToSingle(provider);
        string IConvertible.ToString(IFormatProvider provider) => ToString(provider);
        bool IConvertible.ToBoolean(IFormatProvider provider) => AsConvertible.ToBoolean(provider);
        char IConvertible.ToChar(IFormatProvider provider) => AsConvertible.ToChar(provider);
        sbyte IConvertible.ToSByte(IFormatProvider provider) => AsConvertible.ToSByte(provider);
        byte IConvertible.ToByte(IFormatProvider provider) => AsConvertible.ToByte(provider);
        short IConvertible.ToInt16(IFormatProvider provider) => AsConvertible.ToInt16(provider);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => AsConvertible.ToUInt16(provider);
        int IConvertible.ToInt32(IFormatProvider provider) => AsConvertible.ToInt32(provider);
        uint IConvertible.ToUInt32(IFormatProvider provider) => AsConvertible.ToUInt32(provider);
        long IConvertible.ToInt64(IFormatProvider provider) => AsConvertible.ToInt64(provider);
        ulong IConvertible.ToUInt64(IFormatProvider provider) => AsConvertible.ToUInt64(provider);
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => AsConvertible.ToDateTime(provider);
    }
}
