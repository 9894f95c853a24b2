/*
 * Holds an immutable, serializable pair of JTAG chain length and TCK frequency; Null is one shared
 * instance with length 0 and zero frequency.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Runtime
{
    [Serializable]
    public class ChainParameters
    {
        public static readonly ChainParameters Null = new ChainParameters(0, Frequency.Zero);

        private readonly int m_chainLength;
        private readonly Frequency m_tckFrequency;

        public int ChainLength => m_chainLength;
        public Frequency TckFrequency => m_tckFrequency;

        public ChainParameters(int chainLength, Frequency tckFrequency)
        {
            m_chainLength = chainLength;
            m_tckFrequency = tckFrequency;
        }
    }
}
