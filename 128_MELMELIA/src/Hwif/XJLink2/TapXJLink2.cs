using System;

namespace MELMELIA.Hwif.XJLink2
{
  /// <summary>
  /// XJLink2 TAP clocking.
  /// </summary>
  internal class TapXJLink2 : Tap
  {
    private ITapIoProviderXJLink2 m_io;

    /// <summary>
    /// Constructor.
    /// </summary>
    public TapXJLink2(ITapIoProviderXJLink2 io)
      : base(io)
    {
      m_io = io;
    }

    /// <summary>
    /// Sends a series of bits.
    /// </summary>
    /// <param name="bits">A series of new TCK and TMS values. When a TCK transiiton occurs, the corresponding bit in <paramref name="bits"/> represents TMS.</param>
    /// <param name="bitCount">Number of bits to send over the TAP. </param>
    internal override void SendBits(uint bits, int bitCount)
    {
      // Sends at most eight bits per SendTms call, low bits first. For example, 20 bits go out as
      // 8, 8, then 4, shifting bits right after each call. A zero count sends nothing.
      for (var bitsRemaining = 0; bitsRemaining < bitCount;)
      {
        var bitsToSend = (int)Math.Min(bitCount - bitsRemaining, sizeof(byte) * 8);
        m_io.SendTms((byte)bits, bitsToSend);

        bitsRemaining += bitsToSend;
        bits >>= bitsToSend;
      }
    }
  }
}
