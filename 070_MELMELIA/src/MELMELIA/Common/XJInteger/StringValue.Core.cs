using System;
using System.Text;

namespace MELMELIA.Common.XJInteger
{
    /// <summary>
    /// XJEase strings: bytes in the system code page, held four to a word, first character lowest.
    /// The width is 8 bits per byte.
    /// </summary>
    public partial struct StringValue
    {
        public StringValue(string value)
            : this(Encoding.Default.GetBytes(value ?? ""))
        {
        }

        public StringValue(byte[] bytes)
            : this(bytes, bytes.Length)
        {
        }

        public StringValue(byte[] bytes, int length)
        {
            Data = new ValueCore((uint)length * 8);
            var used = new byte[length];
            Array.Copy(bytes, used, Math.Min(length, bytes.Length));
            Data.SetByteArrayValue(used, true);
        }

        /// <summary>Over builder storage: <paramref name="length"/> bytes of <paramref name="data"/>.</summary>
        internal StringValue(uint[] data, uint length)
        {
            Data = new ValueCore(data, length * 8);
        }

        public string Value => Encoding.Default.GetString(Data.GetByteArrayValue(), 0, Length);

        /// <summary>Text of <paramref name="length"/> characters from <paramref name="startIndex"/>.</summary>
        public string GetValue(uint startIndex, uint length)
        {
            return Select(startIndex, length, false).Value;
        }

        /// <summary>
        /// <paramref name="count"/> characters from <paramref name="start"/>; with <paramref name="reverse"/>
        /// in the opposite order.
        /// </summary>
        public StringValue Select(uint start, uint count, bool reverse)
        {
            if ((ulong)start + count > (ulong)Length)
                throw new XJIntegerException("String index out of range.");
            var bytes = Data.GetByteArrayValue();
            var result = new byte[count];
            for (uint i = 0; i < count; ++i)
                result[i] = bytes[start + (reverse ? count - 1 - i : i)];
            return new StringValue(result);
        }

        /// <summary>Byte-wise comparison; a string that is a prefix of another sorts first.</summary>
        public static int Compare(StringValue a, StringValue b)
        {
            var x = a.Data.GetByteArrayValue();
            var y = b.Data.GetByteArrayValue();
            int n = Math.Min(a.Length, b.Length);
            for (int i = 0; i < n; ++i)
                if (x[i] != y[i])
                    return x[i] < y[i] ? -1 : 1;
            return a.Length.CompareTo(b.Length);
        }

        public override bool Equals(object obj)
        {
            return obj is StringValue other && Equals(other);
        }

        public override int GetHashCode()
        {
            int hash = 0;
            foreach (var b in Data.GetByteArrayValue())
                hash = hash * 31 + b;
            return hash;
        }
    }
}
