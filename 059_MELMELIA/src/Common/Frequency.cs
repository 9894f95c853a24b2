using System;
using System.Globalization;
using ProtoBuf;

namespace MELMELIA.Common
{
    /// <summary>
    /// A clock frequency in whole hertz (TCK, signal generators). The TCK limits are the general
    /// range of the XJLinks; the Xj3Jx2 alone is held to 100 kHz - 60 MHz (see the TCK verifier).
    /// </summary>
    [Serializable]
    [ProtoContract]
    public struct Frequency : IEquatable<Frequency>, IComparable<Frequency>
    {
        [ProtoMember(1)]
        private readonly uint m_hz;

        private Frequency(uint hz)
        {
            m_hz = hz;
        }

        public static readonly Frequency Zero = new Frequency(0);
        public static readonly Frequency MinTck = FromKHz(10);
        public static readonly Frequency MaxTck = FromMHz(100);
        /// <summary>The frequency that every chain is first scanned at, before any faster one is tried.</summary>
        public static readonly Frequency SafeTck = FromMHz(1);
        /// <summary>The step between settable TCK frequencies.</summary>
        public static readonly Frequency Resolution = FromKHz(10);

        public static Frequency FromHz(uint hz) => new Frequency(hz);

        public static Frequency FromHz(int hz) => new Frequency(checked((uint)hz));

        public static Frequency FromKHz(int kHz) => new Frequency(checked((uint)kHz * 1000u));

        public static Frequency FromMHz(int mHz) => new Frequency(checked((uint)mHz * 1000000u));

        public static Frequency Min(Frequency a, Frequency b) => a < b ? a : b;

        public static Frequency Max(Frequency a, Frequency b) => a > b ? a : b;

        public uint ToHz() => m_hz;

        /// <summary>True within the TCK range the controllers support (MinTck to MaxTck).</summary>
        public bool IsValid() => m_hz >= MinTck.m_hz && m_hz <= MaxTck.m_hz;

        public double ToKHz() => m_hz / 1000.0;

        public double ToMHz() => m_hz / 1000000.0;

        /// <summary>In MHz, without the unit, e.g. "12.5".</summary>
        public string FormatMHz() => ToMHz().ToString("0.######", CultureInfo.CurrentCulture);

        /// <summary>With the largest unit that keeps the text short, e.g. "500 kHz", "12.5 MHz".</summary>
        public string Format()
        {
            if (m_hz >= 1000000u)
                return FormatMHz() + " MHz";
            if (m_hz >= 1000u)
                return ToKHz().ToString("0.###", CultureInfo.CurrentCulture) + " kHz";
            return m_hz.ToString(CultureInfo.CurrentCulture) + " Hz";
        }

        public override string ToString() => Format();

        public bool Equals(Frequency other) => m_hz == other.m_hz;

        public override bool Equals(object obj) => obj is Frequency other && Equals(other);

        public override int GetHashCode() => m_hz.GetHashCode();

        public int CompareTo(Frequency other) => m_hz.CompareTo(other.m_hz);

        /// <summary>A clock divided down, e.g. a 100 MHz system clock divided by 4 gives 25 MHz.</summary>
        public static Frequency operator /(Frequency f, uint divisor) => new Frequency(f.m_hz / divisor);

        public static bool operator ==(Frequency a, Frequency b) => a.m_hz == b.m_hz;
        public static bool operator !=(Frequency a, Frequency b) => a.m_hz != b.m_hz;
        public static bool operator <(Frequency a, Frequency b) => a.m_hz < b.m_hz;
        public static bool operator >(Frequency a, Frequency b) => a.m_hz > b.m_hz;
        public static bool operator <=(Frequency a, Frequency b) => a.m_hz <= b.m_hz;
        public static bool operator >=(Frequency a, Frequency b) => a.m_hz >= b.m_hz;
    }
}
