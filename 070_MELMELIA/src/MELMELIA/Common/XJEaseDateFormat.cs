using System;

namespace MELMELIA.Common
{
    /// <summary>Dates as XJEase integers: the tick count (100 ns units since 0001-01-01).</summary>
    public static class XJEaseDateFormat
    {
        public static ulong Encode(DateTime dateTime)
        {
            return (ulong)dateTime.Ticks;
        }

        public static DateTime Decode(ulong value)
        {
            if (value > (ulong)DateTime.MaxValue.Ticks)
                throw new FormatException("Value is not a valid date.");
            return new DateTime((long)value);
        }
    }
}
