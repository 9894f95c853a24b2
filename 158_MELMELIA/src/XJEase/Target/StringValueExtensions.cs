/*
 * Adds string built-ins to StringValue: ASC, range selection, integer parsing and assignment into
 * a destination range. Builder overloads build the value first and forward to the StringValue
 * version. The plain string overloads wrap the string in a StringValue before selecting.
 * Multi-range selects join the selected pieces with + in argument order.
 */
using System.Text;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    public static class StringValueBuilderExtensions
    {
        public static IntValue Asc(this StringValueBuilder value)
        {
            return value.Build().Asc();
        }

        public static StringValue Select(this StringValueBuilder value, BitRange range)
        {
            return value.Build().Select(range);
        }

        public static StringValue Select(this StringValueBuilder value, BitRange range1, BitRange range2)
        {
            return value.Build().Select(range1, range2);
        }

        public static StringValue Select(this StringValueBuilder value, BitRange range1, params BitRange[] ranges)
        {
            return value.Build().Select(range1, ranges);
        }

        public static IntValue ToInt(this StringValueBuilder value)
        {
            return value.Build().ToInt();
        }

        public static void SetChars(this StringValueBuilder dest, BitRange destRange, StringValue source)
        {
            // Assignment works the same way as SetBits: the range gives its bounds plus a flag
            // saying whether it has an explicit start.
            bool hasStart = destRange.GetRangeValues(out var start, out var end);
            dest.SetChars(source, start, end, hasStart);
        }
    }

    public static class StringValueExtensions
    {
        public static IntValue Asc(this StringValue value)
        {
            if (value.Length == 0)
            {
                // An empty string gives 0 instead of throwing. Its width comes from the
                // single-argument constructor, unlike the explicit 8 bits below.
                return new IntValue(0);
            }

            // Only the first character is encoded, with Encoding.Default. If that character
            // encodes to several bytes, only the first byte is kept, as an 8-bit value.
            var avalue = Encoding.Default.GetBytes(value.Value.Substring(0, 1));
            return new IntValue(avalue[0], 8);
        }

        public static StringValue Select(this StringValue value, BitRange range)
        {
            try
            {
                bool hasStart = range.GetRangeValues(out var start, out var end);
                return value.Select(start, end, hasStart);
            }
            catch (XJIntegerException ex)
            {
                // Selection failures are rethrown as XJEase runtime errors, keeping the message
                // and the inner exception.
                throw new XJEaseRuntimeException(ex.Message, ex);
            }
        }

        public static StringValue Select(this StringValue value, BitRange range1, BitRange range2)
        {
            return value.Select(range1) + value.Select(range2);
        }

        public static StringValue Select(this StringValue value, BitRange range1, params BitRange[] ranges)
        {
            var concatenated = value.Select(range1);
            for (int i = 0; i < ranges.Length; ++i)
            {
                // Each further range's text is appended in order to the running result.
                concatenated += value.Select(ranges[i]);
            }

            return concatenated;
        }

        public static StringValue Select(this string value, BitRange range)
        {
            return new StringValue(value).Select(range);
        }

        public static StringValue Select(this string value, BitRange range1, BitRange range2)
        {
            return new StringValue(value).Select(range1, range2);
        }

        public static StringValue Select(this string value, BitRange range1, params BitRange[] ranges)
        {
            return new StringValue(value).Select(range1, ranges);
        }

        public static IntValue ToInt(this StringValue value)
        {
            // If IntValue.TryParseString rejects the text, an XJEase runtime error is raised that
            // names STRTOINT and quotes the input.
            if (IntValue.TryParseString(value.Value, out var intv))
            {
                return intv;
            }
            else
            {
                throw new XJEaseRuntimeException($"STRTOINT: the value is not recognised as a valid integer: '{value}'");
            }
        }
    }
}
