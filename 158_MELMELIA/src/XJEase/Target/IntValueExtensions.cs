/*
 * Adds the XJEase built-in integer operations to IntValue: character conversion, LOG, width
 * expansion and bit-range selection. Each builder overload builds the value first and then
 * forwards to the IntValue version. The multi-range Select overloads select each range separately
 * and concatenate the slices in argument order.
 */
using System;
using System.Text;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    public static class IntValueBuilderExtensions
    {
        public static StringValue Char(this IntValueBuilder value)
        {
            return value.Build().Char();
        }

        public static IntValue Log(this IntValueBuilder value)
        {
            return value.Build().Log();
        }

        public static IntValue ExpandWidth(this IntValueBuilder value, uint newWidth)
        {
            return value.Build().ExpandWidth(newWidth);
        }

        public static IntValue Select(this IntValueBuilder value, BitRange range)
        {
            return value.Build(false).Select(range);
        }

        public static IntValue Select(this IntValueBuilder value, BitRange range1, BitRange range2)
        {
            return value.Build(false).Select(range1, range2);
        }

        public static IntValue Select(this IntValueBuilder value, BitRange range1, params BitRange[] ranges)
        {
            return value.Build(false).Select(range1, ranges);
        }

        public static void SetBits(this IntValueBuilder builder, BitRange destRange, IntValue source)
        {
            // GetRangeValues fills start and end and reports whether the range has an explicit
            // start; that flag is passed on to the builder's SetBits with the bounds.
            bool hasStart = destRange.GetRangeValues(out var start, out var end);
            builder.SetBits(source, start, end, hasStart);
        }
    }

    public static class IntValueExtensions
    {
        public static StringValue Char(this IntValue value)
        {
            // Only the low 8 bits are kept. For example, 0x141 & 0xff gives the byte 0x41, which
            // Encoding.Default decodes into a one-character string.
            byte ch = (byte)(value.GetValue32() & 0xff);
            return Encoding.Default.GetString(new[] { ch });
        }

        public static IntValue Log(this IntValue value)
        {
            if (value.IsZero)
            {
                // Zero is rejected before the width calculation.
                throw new XJEaseRuntimeException("Zero is an invalid argument to LOG.");
            }

            // note, slightly strange implementation retained for consistency with old interpreter where top bit of a nibble
            // had to be skipped for logf because that was a nibble-based implementation, and we can get an extra bit in 
            // some cases since we have the extra bit from the specified type.
            uint logf = value.ValueWidth - 1;

            // The result is ValueWidth minus one, not a computed logarithm. For example, a
            // ValueWidth of 5 gives 4.
            return new IntValue(logf);
        }

        public static IntValue ExpandWidth(this IntValue value, uint newWidth)
        {
            // This only widens. A newWidth at or below the current Width returns the value
            // unchanged, so it never truncates.
            if (newWidth > value.Width)
            {
                return value.OfWidth(newWidth);
            }

            return value;
        }

        public static IntValue Select(this IntValue value, BitRange range)
        {
            try
            {
                bool hasStart = range.GetRangeValues(out var start, out var end);
                return value.Select(start, end, hasStart);
            }
            catch (XJIntegerException ex)
            {
                // Range and selection failures from the integer library are rethrown as XJEase
                // runtime errors, keeping the message and the original exception as inner.
                throw new XJEaseRuntimeException(ex.Message, ex);
            }
        }

        public static IntValue Select(this IntValue value, BitRange range1, BitRange range2)
        {
            // Each range is selected separately, and range2's slice is joined to range1's through
            // Concatenate.
            return value.Select(range1).Concatenate(value.Select(range2));
        }

        public static IntValue Select(this IntValue value, BitRange range1, params BitRange[] ranges)
        {
            var concatenated = value.Select(range1);
            for (int i = 0; i < ranges.Length; ++i)
            {
                // Each further range is appended in order to the running result, so the ranges are
                // concatenated in the order they were given.
                concatenated = concatenated.Concatenate(value.Select(ranges[i]));
            }

            return concatenated;
        }
    }
}
