/*
 * Tracks, for each TCK driver, a requested frequency and a clock divider, and reports the actual
 * TCK frequency as the system frequency divided by that driver's divider. Subclasses supply the
 * system frequency and recalculate PLL parameters whenever requests change. This class only fills
 * m_requestedFrequencies, so m_clockDividers must hold an entry for a driver before
 * GetClockDivider or GetTckFrequency can succeed for it.
 */
using System;
using MELMELIA.PinMap;
using MELMELIA.Common;
using System.Collections.Generic;

namespace MELMELIA.Hwif
{
    [global::ProtoBuf.ProtoContract]
    [global::ProtoBuf.ProtoInclude(0xa, typeof(global::MELMELIA.Hwif.XJLink1.XJLink1TapFrequencyCollection))]
    [global::ProtoBuf.ProtoInclude(0xb, typeof(global::MELMELIA.Hwif.XJLink2.XJLink2TapFrequencyCollection))]
    [Serializable]
    internal abstract class TapFrequencyCollection
    {
        /// <summary>
        /// Set only when a requested frequency actually changes; nothing here clears it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public bool IsDirty { get; set; }

        [global::ProtoBuf.ProtoMember(2)]
        protected Dictionary<TdiTckDriver, Frequency> m_requestedFrequencies;

        [global::ProtoBuf.ProtoMember(3)]
        protected Dictionary<TdiTckDriver, int> m_clockDividers;

        public abstract Frequency SystemFrequency { get; }

        protected abstract void RecalculatePllParameters();

        public Frequency GetTckFrequency(TdiTckDriver tck)
        {
            // For example, a system frequency of 100 MHz and a divider of 4 give 25 MHz; an
            // unknown driver throws from GetClockDivider.
            return SystemFrequency / (uint)GetClockDivider(tck);
        }

        public int GetClockDivider(TdiTckDriver tck)
        {
            if (!m_clockDividers.ContainsKey(tck))
            {
                throw new ArgumentException("Invalid frequency index requested", "tck");
            }
            return m_clockDividers[tck];
        }

        public Frequency GetRequestedTckFrequency(TdiTckDriver tck)
        {
            if (!m_requestedFrequencies.ContainsKey(tck))
            {
                throw new ArgumentException("Invalid frequency index requested", "tck");
            }
            return m_requestedFrequencies[tck];
        }

        public void SetRequestedTckFrequency(TdiTckDriver tck, Frequency requestedFrequency)
        {
            if (!m_requestedFrequencies.ContainsKey(tck))
            {
                throw new ArgumentException("Invalid frequency index requested", "tck");
            }
            // Writing an equal value skips both the dirty flag and the recalculation.
            if (m_requestedFrequencies[tck] != requestedFrequency)
            {
                m_requestedFrequencies[tck] = requestedFrequency;
                IsDirty = true;
                RecalculatePllParameters();
            }
        }

        protected TapFrequencyCollection()
        {
            m_requestedFrequencies = new Dictionary<TdiTckDriver, Frequency>();
            m_clockDividers = new Dictionary<TdiTckDriver, int>();
        }

        protected void CreateTaps(TdiTckDriver[] tcks)
        {
            bool first = true;
            for (int i = 0; i < tcks.Length; ++i)
            {
                // Only the first driver starts at Frequency.MinTck; the rest start at
                // Frequency.Zero.
                m_requestedFrequencies.Add(tcks[i], first ? Frequency.MinTck : Frequency.Zero);
                first = false;
            }
            // Recalculation runs once, after all taps exist; Dictionary.Add throws on a duplicate
            // driver.
            this.RecalculatePllParameters();
        }

    }
}
