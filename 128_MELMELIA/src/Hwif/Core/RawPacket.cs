namespace MELMELIA.Hwif
{
    /// <summary>
    /// A raw controller packet (an XJLink2 FPGA packet, used for SWD raw send/receive): a header and a
    /// payload of 16-bit words.
    /// </summary>
    public sealed class RawPacket
    {
        /// <summary>The largest payload the packet's word-count field can carry.</summary>
        public const int MaxPayloadWordCount = byte.MaxValue;

        private readonly ushort[] m_payload;

        public RawPacket(int wordCount)
        {
            m_payload = new ushort[wordCount];
        }

        public byte Fpga { get; set; }
        public byte Port { get; set; }
        public byte PacketType { get; set; }

        /// <summary>The number of bits used in the last payload word, minus one.</summary>
        public byte ExtraBits { get; set; }

        /// <summary>The number of words the controller sends back.</summary>
        public int ReturnWords { get; set; }

        /// <summary>The header of the packet the controller sends back: its tag in the high byte, flags in the low byte.</summary>
        public ushort ReturnHeaderTag { get; set; }

        public int WordCount => m_payload.Length;

        public ushort this[int index]
        {
            get => m_payload[index];
            set => m_payload[index] = value;
        }
    }
}
