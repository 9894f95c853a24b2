using System;
using System.IO;

namespace MELMELIA.Common.XJInteger
{
    /// <summary>
    /// Word access and width changes of the value storage. Storage may be shared with builders
    /// and other values, so nothing here writes into an existing buffer except while a value is
    /// being constructed (SetByteArrayValue).
    /// </summary>
    internal partial struct ValueCore
    {
        public uint Words => CalculateWords(Width);

        /// <summary>Word of the value, with bits above the width masked off; zero past the end.</summary>
        public uint GetWord(uint index)
        {
            uint words = Words;
            if (index >= words)
                return 0;
            uint word = Buffer == null ? (index < BuiltinWords ? Builtin[(int)index] : 0) : (index < Buffer.Length ? Buffer[index] : 0);
            if (index == words - 1 && (Width & 31) != 0)
                word &= (1u << (int)(Width & 31)) - 1;
            return word;
        }

        /// <summary>Storage for the given words (masked to the width); takes ownership of the array.</summary>
        public static ValueCore FromWords(uint[] words, uint width)
        {
            uint count = CalculateWords(width);
            if (words.Length != count)
                Array.Resize(ref words, (int)count);
            if (count > 0 && (width & 31) != 0)
                words[count - 1] &= (1u << (int)(width & 31)) - 1;
            return new ValueCore(words, width);
        }

        public uint[] ToWords(uint width)
        {
            var words = new uint[CalculateWords(width)];
            for (uint i = 0; i < words.Length; ++i)
                words[i] = GetWord(i);
            return words;
        }

        /// <summary>Number of bits up to and including the highest set bit.</summary>
        public uint SignificantWidth
        {
            get
            {
                for (uint i = Words; i-- > 0;)
                {
                    uint word = GetWord(i);
                    if (word != 0)
                    {
                        uint bits = 32;
                        while ((word & 0x80000000u) == 0)
                        {
                            word <<= 1;
                            --bits;
                        }
                        return i * 32 + bits;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Changes the width: narrowing drops the high bits; widening fills the new bits with zero,
        /// or with the old top bit when <paramref name="signExtend"/> is set.
        /// </summary>
        public void SetWidth(uint newWidth, bool signExtend)
        {
            bool fill = signExtend && Width > 0 && (GetWord((Width - 1) >> 5) & (1u << (int)((Width - 1) & 31))) != 0;
            var words = ToWords(newWidth);
            if (fill)
            {
                for (uint bit = Width; bit < newWidth; ++bit)
                    words[bit >> 5] |= 1u << (int)(bit & 31);
            }
            this = FromWords(words, newWidth);
        }

        /// <summary>Drops the leading zero bits, keeping at least one bit.</summary>
        public void Trim()
        {
            uint width = SignificantWidth;
            SetWidth(width == 0 ? 1 : width, false);
        }

        /// <summary>The value's bytes, least significant first; (Width + 7) / 8 of them.</summary>
        public byte[] GetByteArrayValue()
        {
            var bytes = new byte[(Width + 7) >> 3];
            for (int i = 0; i < bytes.Length; ++i)
                bytes[i] = (byte)(GetWord((uint)i >> 2) >> ((i & 3) * 8));
            return bytes;
        }

        /// <summary>
        /// Fills the value, already sized, from bytes given least significant first
        /// (<paramref name="littleEndian"/>) or most significant first; bits past the width are dropped.
        /// </summary>
        public void SetByteArrayValue(byte[] bytes, bool littleEndian)
        {
            var words = new uint[Words];
            for (int i = 0; i < bytes.Length; ++i)
            {
                int pos = littleEndian ? i : bytes.Length - 1 - i;
                if ((pos >> 2) < words.Length)
                    words[pos >> 2] |= (uint)bytes[i] << ((pos & 3) * 8);
            }
            this = FromWords(words, Width);
        }

        public void WriteToStream(Stream stream)
        {
            var bytes = GetByteArrayValue();
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Copies the value's bytes to a native buffer, zero-filling what is left of it.</summary>
        public unsafe void CopyValueOut(void* buf, ulong bufSize)
        {
            var bytes = GetByteArrayValue();
            byte* dest = (byte*)buf;
            for (ulong i = 0; i < bufSize; ++i)
                dest[i] = i < (ulong)bytes.Length ? bytes[i] : (byte)0;
        }
    }
}
