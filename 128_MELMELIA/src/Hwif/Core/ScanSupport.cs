using System;
using System.Linq;

namespace MELMELIA.Hwif
{
    /// <summary>Bits shifted before (header) and after (trailer) the IR and DR data, for devices bypassed out of the chain.</summary>
    public class HeadersTrailers
    {
        public bool[] IrHeader { get; set; }
        public bool[] IrTrailer { get; set; }
        public bool[] DrHeader { get; set; }
        public bool[] DrTrailer { get; set; }

        public static bool[] MakeAllOnesBuffer(uint bits) => Enumerable.Repeat(true, (int)bits).ToArray();

        public static bool[] MakeAllZeroesBuffer(uint bits) => new bool[bits];
    }

    /// <summary>
    /// Saves a handle's IR and DR data and lengths and puts them back when disposed, so scans made
    /// in between (skew, device counts) leave the chain data as it was.
    /// </summary>
    public sealed class StoreScanData : IDisposable
    {
        private readonly HardwareHandle m_hwif;
        private readonly DataSet m_ir;
        private readonly DataSet m_dr;
        private readonly HeadersTrailers m_headersTrailers;

        public StoreScanData(HardwareHandle hwif)
            : this(hwif, false, false)
        {
        }

        /// <param name="keepIr">True to leave the IR data as the scans in between leave it.</param>
        /// <param name="keepDr">True to leave the DR data as the scans in between leave it.</param>
        public StoreScanData(HardwareHandle hwif, bool keepIr, bool keepDr)
        {
            m_hwif = hwif;
            m_ir = keepIr ? null : hwif.Ir.Clone();
            m_dr = keepDr ? null : hwif.Dr.Clone();
            m_headersTrailers = hwif.GetHeadersTrailers();
        }

        public void Dispose()
        {
            if (m_hwif.IsDisposed)
                return;
            m_ir?.CopyTo(m_hwif.Ir);
            m_dr?.CopyTo(m_hwif.Dr);
            m_hwif.SetHeadersTrailers(m_headersTrailers, false);
        }
    }
}
