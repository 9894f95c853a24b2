using System;
using MELMELIA.Common;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// A TDO skew setting of the XJLink2, kept as the raw value the project files hold (the
    /// register fields it packs are in the native driver, which is not in the code base).
    /// </summary>
    [Serializable]
    public struct SkewValue : IEquatable<SkewValue>
    {
        private readonly int m_value;

        public SkewValue(int value)
        {
            m_value = value;
        }

        public int ToInt() => m_value;

        public bool Equals(SkewValue other) => m_value == other.m_value;

        public override bool Equals(object obj) => obj is SkewValue other && Equals(other);

        public override int GetHashCode() => m_value;

        public static bool operator ==(SkewValue a, SkewValue b) => a.Equals(b);

        public static bool operator !=(SkewValue a, SkewValue b) => !a.Equals(b);

        public override string ToString() => $"0x{m_value:x}";
    }

    /// <summary>
    /// A skew to use instead of measuring one, at a TCK frequency, for the chain ending at a JTAG
    /// device (or for the whole chain when no device is named).
    /// </summary>
    [Serializable]
    public class SkewOverride
    {
        public SkewOverride(Frequency frequency, SkewValue skewValue)
            : this("", frequency, skewValue)
        {
        }

        public SkewOverride(string jtagName, Frequency frequency, SkewValue skewValue)
        {
            JtagName = jtagName ?? "";
            Frequency = frequency;
            SkewValue = skewValue;
        }

        /// <summary>The device at the end of the chain, or empty for the whole chain.</summary>
        public string JtagName { get; }

        public Frequency Frequency { get; }

        public SkewValue SkewValue { get; }
    }
}
