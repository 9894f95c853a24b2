namespace MELMELIA.Common.XJInteger
{
    /// <summary>The two 32-bit words that hold values of up to 64 bits without a heap buffer.</summary>
    internal struct BuiltinWordStore
    {
        private uint m_word0;
        private uint m_word1;

        public uint this[int index]
        {
            get { return index == 0 ? m_word0 : m_word1; }
            set
            {
                if (index == 0)
                    m_word0 = value;
                else
                    m_word1 = value;
            }
        }
    }
}
