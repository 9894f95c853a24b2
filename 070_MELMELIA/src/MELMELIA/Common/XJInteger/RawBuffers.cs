using System;
using System.IO;
using System.Runtime.InteropServices;

namespace MELMELIA.Common.XJInteger
{
    public partial struct IntValue
    {
        /// <summary>
        /// Gives <paramref name="action"/> the value's bits as a buffer of 32-bit words (bit 0 in the
        /// low bit of the first word); what it writes there becomes the value, at the same width.
        /// </summary>
        public unsafe void AccessRawBuffer(Action<IntPtr> action)
        {
            uint width = Data.Width;
            var words = Data.ToWords(width);
            if (words.Length == 0)
                words = new uint[1];
            fixed (uint* p = words)
                action((IntPtr)p);
            Data = ValueCore.FromWords(words, width);
        }
    }

    public partial struct StringValue
    {
        /// <summary>A string of the bytes read from <paramref name="stream"/> to its end.</summary>
        public StringValue(Stream stream)
            : this(ReadAll(stream))
        {
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>Gives <paramref name="action"/> the string's bytes, one per character, to read.</summary>
        public unsafe void AccessRawBuffer(Action<IntPtr> action)
        {
            var bytes = GetByteArrayValue();
            if (bytes.Length == 0)
                bytes = new byte[1];
            fixed (byte* p = bytes)
                action((IntPtr)p);
        }
    }

    public partial class StringValueBuilder
    {
        /// <summary>The character at <paramref name="index"/>; setting one past the end grows the string.</summary>
        public sbyte this[int index]
        {
            get
            {
                if (index < 0 || index >= m_length)
                    throw new XJIntegerException("String index out of range.");
                return (sbyte)(m_data[index >> 2] >> ((index & 3) * 8));
            }
            set
            {
                if (index < 0)
                    throw new XJIntegerException("String index out of range.");
                if ((uint)index >= m_length)
                    Resize((uint)index + 1);
                CopyOnWrite();
                int shift = (index & 3) * 8;
                m_data[index >> 2] = (m_data[index >> 2] & ~(0xffu << shift)) | ((uint)(byte)value << shift);
            }
        }
    }
}
