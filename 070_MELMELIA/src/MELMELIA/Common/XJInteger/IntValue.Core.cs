using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace MELMELIA.Common.XJInteger
{
    /// <summary>
    /// Construction, arithmetic and text conversion of the arbitrary-width unsigned integer.
    /// Widths: + and - take the wider operand plus one bit when the sum carries (- wraps within the
    /// wider width), * the sum of the widths, &amp; | ^ ~ the wider width, &lt;&lt; grows by the
    /// shift and &gt;&gt; keeps the width. Comparison is by value, whatever the widths.
    /// </summary>
    public partial struct IntValue
    {
        public IntValue(bool value)
        {
            Data = ValueCore.FromWords(new[] { value ? 1u : 0u }, 1);
        }

        public IntValue(uint value)
        {
            Data = ValueCore.FromWords(new[] { value }, 32);
        }

        public IntValue(int value)
            : this((uint)value)
        {
        }

        public IntValue(ulong value)
            : this(value, 64)
        {
        }

        /// <summary>The value cut (or zero-extended) to <paramref name="width"/> bits.</summary>
        public IntValue(ulong value, uint width)
        {
            var words = new uint[ValueCore.CalculateWords(width)];
            if (words.Length > 0)
                words[0] = (uint)value;
            if (words.Length > 1)
                words[1] = (uint)(value >> 32);
            Data = ValueCore.FromWords(words, width);
        }

        /// <summary>Bytes least significant first; the width is 8 bits per byte.</summary>
        public IntValue(byte[] bytes)
            : this(bytes, (uint)bytes.Length * 8)
        {
        }

        public IntValue(byte[] bytes, uint width)
        {
            Data = new ValueCore(width);
            Data.SetByteArrayValue(bytes, true);
        }

        /// <summary>The bytes left in the stream, as written by <see cref="WriteToStream"/>.</summary>
        public IntValue(Stream stream)
            : this(ReadAll(stream))
        {
        }

        internal IntValue(uint[] data, uint width)
        {
            Data = new ValueCore(data, width);
        }

        private IntValue(ValueCore data)
        {
            Data = data;
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        public bool IsZero
        {
            get
            {
                for (uint i = 0; i < Data.Words; ++i)
                    if (Data.GetWord(i) != 0)
                        return false;
                return true;
            }
        }

        /// <summary>The low 64 bits.</summary>
        public ulong Value => GetValue(0);

        /// <summary>Bits up to and including the highest set bit (0 for zero).</summary>
        public uint ValueWidth => Data.SignificantWidth;

        /// <summary>64 bits starting at bit <paramref name="offset"/>.</summary>
        public ulong GetValue(uint offset)
        {
            return GetValue(offset, 64);
        }

        /// <summary><paramref name="count"/> bits (at most 64) starting at bit <paramref name="offset"/>.</summary>
        public ulong GetValue(uint offset, uint count)
        {
            if (count > 64)
                throw new XJIntegerException("Value too wide for a 64-bit result.");
            ulong result = 0;
            for (uint i = 0; i < count; ++i)
                if (GetBit(offset + i))
                    result |= 1ul << (int)i;
            return result;
        }

        public uint GetValue32()
        {
            return (uint)GetValue(0, 32);
        }

        /// <summary>
        /// <paramref name="count"/> bits from <paramref name="offset"/>; with <paramref name="reverse"/>
        /// the selected bits come out in the opposite order.
        /// </summary>
        public IntValue Select(uint offset, uint count, bool reverse)
        {
            var words = new uint[ValueCore.CalculateWords(count)];
            for (uint i = 0; i < count; ++i)
            {
                if (GetBit(offset + (reverse ? count - 1 - i : i)))
                    words[i >> 5] |= 1u << (int)(i & 31);
            }
            return new IntValue(ValueCore.FromWords(words, count));
        }

        public static int Compare(IntValue a, IntValue b)
        {
            uint words = Math.Max(a.Data.Words, b.Data.Words);
            for (uint i = words; i-- > 0;)
            {
                uint wa = a.Data.GetWord(i), wb = b.Data.GetWord(i);
                if (wa != wb)
                    return wa < wb ? -1 : 1;
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            return obj is IntValue other && Equals(other);
        }

        public override int GetHashCode()
        {
            int hash = 0;
            for (uint i = 0, n = ValueCore.CalculateWords(ValueWidth); i < n; ++i)
                hash = hash * 31 + (int)Data.GetWord(i);
            return hash;
        }

        internal BigInteger ToBigInteger()
        {
            var bytes = Data.GetByteArrayValue();
            Array.Resize(ref bytes, bytes.Length + 1);
            return new BigInteger(bytes);
        }

        internal static IntValue FromBigInteger(BigInteger value, uint width)
        {
            if (value.Sign < 0)
                value += BigInteger.One << (int)width;
            return new IntValue(value.ToByteArray(), width);
        }

        private static uint Wider(IntValue a, IntValue b) => Math.Max(a.Width, b.Width);

        public static IntValue operator +(IntValue a, IntValue b)
        {
            var sum = a.ToBigInteger() + b.ToBigInteger();
            uint width = Wider(a, b);
            if (sum >= BigInteger.One << (int)width)
                ++width;
            return FromBigInteger(sum, width);
        }

        public static IntValue operator -(IntValue a, IntValue b)
        {
            uint width = Wider(a, b);
            return FromBigInteger((a.ToBigInteger() - b.ToBigInteger()) % (BigInteger.One << (int)width), width);
        }

        public static IntValue operator *(IntValue a, IntValue b)
        {
            return FromBigInteger(a.ToBigInteger() * b.ToBigInteger(), a.Width + b.Width);
        }

        private static IntValue Bitwise(IntValue a, IntValue b, Func<uint, uint, uint> op)
        {
            uint width = Wider(a, b);
            var words = new uint[ValueCore.CalculateWords(width)];
            for (uint i = 0; i < words.Length; ++i)
                words[i] = op(a.Data.GetWord(i), b.Data.GetWord(i));
            return new IntValue(ValueCore.FromWords(words, width));
        }

        public static IntValue operator &(IntValue a, IntValue b) => Bitwise(a, b, (x, y) => x & y);

        public static IntValue operator |(IntValue a, IntValue b) => Bitwise(a, b, (x, y) => x | y);

        public static IntValue operator ^(IntValue a, IntValue b) => Bitwise(a, b, (x, y) => x ^ y);

        public static IntValue operator ~(IntValue a)
        {
            var words = new uint[a.Data.Words];
            for (uint i = 0; i < words.Length; ++i)
                words[i] = ~a.Data.GetWord(i);
            return new IntValue(ValueCore.FromWords(words, a.Width));
        }

        public static IntValue operator <<(IntValue a, int shift)
        {
            if (shift < 0)
                return a >> -shift;
            return FromBigInteger(a.ToBigInteger() << shift, a.Width + (uint)shift);
        }

        public static IntValue operator >>(IntValue a, int shift)
        {
            if (shift < 0)
                return a << -shift;
            return FromBigInteger(a.ToBigInteger() >> shift, a.Width);
        }

        public static bool TryParseString(string value, out IntValue result)
        {
            result = default;
            if (string.IsNullOrEmpty(value))
                return false;
            string text = value.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return TryParseString(text.Substring(2), 16, out result);
            if (text.StartsWith("0b", StringComparison.OrdinalIgnoreCase))
                return TryParseString(text.Substring(2), 2, out result);
            return TryParseString(text, 10, out result);
        }

        /// <summary>
        /// Digits in base 2, 10 or 16 ('_' separators allowed). Binary and hex give 1 or 4 bits per
        /// digit; decimal gives the significant width (at least 1).
        /// </summary>
        public static bool TryParseString(string value, int @base, out IntValue result)
        {
            result = default;
            string digits = value?.Trim().Replace("_", "");
            if (string.IsNullOrEmpty(digits))
                return false;
            BigInteger number = BigInteger.Zero;
            foreach (char c in digits)
            {
                int digit = c >= '0' && c <= '9' ? c - '0'
                    : c >= 'a' && c <= 'f' ? c - 'a' + 10
                    : c >= 'A' && c <= 'F' ? c - 'A' + 10 : 99;
                if (digit >= @base)
                    return false;
                number = number * @base + digit;
            }
            uint width;
            if (@base == 2)
                width = (uint)digits.Length;
            else if (@base == 16)
                width = (uint)digits.Length * 4;
            else
            {
                width = 1;
                while (number >= BigInteger.One << (int)width)
                    ++width;
            }
            result = FromBigInteger(number, width);
            return true;
        }

        /// <summary>One digit per bit of the width.</summary>
        private string PrintBinString()
        {
            if (Width == 0)
                return "0";
            var buf = new StringBuilder((int)Width);
            for (uint i = Width; i-- > 0;)
                buf.Append(GetBit(i) ? '1' : '0');
            return buf.ToString();
        }

        private string PrintDecString()
        {
            return ToBigInteger().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Upper-case digits, one per four bits of the width.</summary>
        private string PrintHexString()
        {
            uint digits = Math.Max(1, (Width + 3) / 4);
            var buf = new StringBuilder((int)digits);
            for (uint d = digits; d-- > 0;)
                buf.Append("0123456789ABCDEF"[(int)((Data.GetWord(d >> 3) >> (int)((d & 7) * 4)) & 0xf)]);
            return buf.ToString();
        }
    }
}
