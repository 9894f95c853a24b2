/*
 * Sends TAP bit streams to an XJLink1, packing up to five bits into each byte.
 */
namespace MELMELIA.Hwif.XJLink1
{
    internal class TapXJLink1 : Tap
    {
        private ITapIoProviderXJLink1 m_io;

        internal TapXJLink1(ITapIoProviderXJLink1 io) 
            : base(io)
        {
            m_io = io;
        }

        internal override void SendBits(uint bits, int bitCount)
        {
            int bitIdx = 0;
            if (bitCount <= 0)
                return;
            do
            {
                int remaining = bitCount - bitIdx;
                int chunk;
                if (remaining <= 5)
                    chunk = remaining;
                else
                    chunk = 5;
                int count = chunk;
                // Equals ((count - 1) << 5) | (bits & 31). For bitCount 7 and bits 109, it sends
                // 141 (4 << 5 | 13) and then 35 (1 << 5 | 3).
                m_io.SendByte((byte)(((count << 5) ^ (int)bits) & 31 ^ ((count << 5) - 32)));
                bitIdx += count;
                bits >>= 5;
            }
            while (bitIdx < bitCount);
        }
    }
}
