using System;

namespace MELMELIA.Common.XJInteger
{
    public partial class IntValueBuilder
    {
        /// <summary>
        /// Takes the value's width and bits into a new buffer with room for at least
        /// <paramref name="capacity"/> bits.
        /// </summary>
        private void Initialise(IntValue value, uint capacity)
        {
            m_width = value.Width;
            uint words = Math.Max(ValueCore.CalculateWords(capacity), value.Data.Words);
            m_data = new uint[words];
            for (uint i = 0; i < value.Data.Words; ++i)
                m_data[i] = value.Data.GetWord(i);
            m_copyOnWrite = false;
        }

        /// <summary>Writes n bits of value at a word-aligned offset, whole words at a time.</summary>
        private void SetBitsAligned(IntValue value, uint offset, uint n)
        {
            uint word = offset >> 5;
            uint whole = n >> 5;
            for (uint i = 0; i < whole; ++i)
                m_data[word + i] = value.Data.GetWord(i);
            for (uint bit = whole << 5; bit < n; ++bit)
                SetBit(offset + bit, value.GetBit(bit));
        }

        private void SetBitsUnaligned(IntValue value, uint offset, uint n)
        {
            for (uint bit = 0; bit < n; ++bit)
                SetBit(offset + bit, value.GetBit(bit));
        }

        /// <summary>Writes n bits of value with the order reversed: bit 0 of value lands at offset + n - 1.</summary>
        private void SetBitsReverse(IntValue value, uint offset, uint n)
        {
            for (uint bit = 0; bit < n; ++bit)
                SetBit(offset + n - 1 - bit, value.GetBit(bit));
        }

        private void SetBit(uint offset, bool value)
        {
            uint mask = 1u << (int)(offset & 31);
            if (value)
                m_data[offset >> 5] |= mask;
            else
                m_data[offset >> 5] &= ~mask;
        }
    }
}
