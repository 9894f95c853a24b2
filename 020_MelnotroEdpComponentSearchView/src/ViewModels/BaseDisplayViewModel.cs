using System;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    /// <summary>
    /// The purpose of this class is to add functionaly to the view model object:
    /// - To support to be use as a 'Choice'. This means that this object can be use a 'key' in a dictionary
    /// - Support to have a 'String Reporesentation'.
    /// </summary>
    public class BaseDisplayViewModel : NotifyPropertyChangedBase, IConvertible
    {
        /// <summary>
        /// The guid identifies the choice; the display value is what conversions return.
        /// </summary>
        public BaseDisplayViewModel(string guid, string displayValue)
        {
            this.DisplayValue = displayValue;
            Guid = guid;
        }

        /// <summary>
        /// The direct values
        /// </summary>
        public string DisplayValue { get; }

        public string Guid { get; }

        /// <summary>
        /// Reported as a string so conversions treat this object by its display text.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return TypeCode.String;
        }

        /// <summary>
        /// Any instance converts to true, whatever its display value.
        /// </summary>
        public bool ToBoolean(IFormatProvider provider)
        {
            return true;
        }

        public char ToChar(IFormatProvider provider)
        {
            // Empty or null display text gives a space instead of failing.
            return string.IsNullOrEmpty(DisplayValue) ? ' ' : DisplayValue[0];
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            // Byte-sized conversions throw, while wider numeric conversions below return zero.
            throw new NotSupportedException();
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Numeric conversions ignore the display text and always return zero.
        /// </summary>
        public short ToInt16(IFormatProvider provider)
        {
            return 0;
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return 0;
        }

        public int ToInt32(IFormatProvider provider)
        {
            return 0;
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return 0;
        }

        public long ToInt64(IFormatProvider provider)
        {
            return 0;
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return 0;
        }

        public float ToSingle(IFormatProvider provider)
        {
            return 0;
        }

        public double ToDouble(IFormatProvider provider)
        {
            return 0;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return 0;
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            // No date is held, so the minimum date is returned.
            return DateTime.MinValue;
        }

        public string ToString(IFormatProvider provider)
        {
            return DisplayValue;
        }

        /// <summary>
        /// The display string is returned whatever type is requested.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return DisplayValue;
        }
    }
}
