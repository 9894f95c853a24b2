using System;

namespace MELMELIA.Common.XJInteger
{
    public partial class StringValueBuilder
    {
        /// <summary>Copies the string into a new buffer with room for <paramref name="capacity"/> bytes.</summary>
        private void Initialise(StringValue value, uint capacity)
        {
            m_length = (uint)value.Length;
            m_data = new uint[Math.Max(ValueCore.CalculateWords(capacity * 8), ValueCore.CalculateWords(m_length * 8))];
            for (uint i = 0; i < ValueCore.CalculateWords(m_length * 8); ++i)
                m_data[i] = value.Data.GetWord(i);
            m_copyOnWrite = false;
        }

        /// <summary>
        /// Writes <paramref name="count"/> characters of <paramref name="value"/> at
        /// <paramref name="offset"/>, reversed if asked, growing the string as needed.
        /// </summary>
        public void SetChars(StringValue value, uint offset, uint count, bool reverse)
        {
            if (count > (uint)value.Length)
                throw new XJIntegerException("String index out of range.");
            if (offset + count > m_length)
                Resize(offset + count);
            CopyOnWrite();
            var bytes = value.GetByteArrayValue();
            for (uint i = 0; i < count; ++i)
            {
                uint pos = offset + i;
                uint shift = (pos & 3) * 8;
                m_data[pos >> 2] = (m_data[pos >> 2] & ~(0xffu << (int)shift)) | ((uint)bytes[reverse ? count - 1 - i : i] << (int)shift);
            }
        }
    }
}
