using System;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// The data of one scan: the bits to shift into the chain (set with <see cref="SetCell"/>) and
    /// the bits captured from it (read with <see cref="GetCell"/>), both indexed from the TDO end.
    /// </summary>
    public class DataSet : IDisposable
    {
        private bool[] m_out;
        private bool[] m_in;

        public DataSet(DataSetType type, uint length)
        {
            Type = type;
            m_out = new bool[length];
            m_in = new bool[length];
        }

        public DataSetType Type { get; }

        /// <summary>Number of cells; the chain length the set was last sized for.</summary>
        public uint ChainLength => (uint)m_out.Length;

        /// <summary>Resizes the set, keeping the cells that still fit.</summary>
        public void Resize(uint length)
        {
            if (length == m_out.Length)
                return;
            Array.Resize(ref m_out, (int)length);
            Array.Resize(ref m_in, (int)length);
        }

        public void SetCell(uint offset, int value)
        {
            if (offset >= m_out.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), $"Cell {offset} is beyond the chain length {m_out.Length}");
            m_out[offset] = value != 0;
        }

        /// <summary>The captured value of a cell: 1 or 0.</summary>
        public int GetCell(uint offset)
        {
            if (offset >= m_in.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), $"Cell {offset} is beyond the chain length {m_in.Length}");
            return m_in[offset] ? 1 : 0;
        }

        /// <summary>The value that will be shifted into a cell.</summary>
        public int GetOutCell(uint offset) => m_out[offset] ? 1 : 0;

        internal void SetInCell(uint offset, bool value) => m_in[offset] = value;

        /// <summary>Whether the set holds captured cells (none after its buffers are released).</summary>
        public bool HasDataIn => m_in.Length > 0;

        /// <summary>The captured bits packed into bytes, cell 0 in the low bit of byte 0.</summary>
        public byte[] GetInData() => Pack(m_in);

        public byte[] GetOutData() => Pack(m_out);

        /// <summary>Copies <paramref name="length"/> bits of a value into the cells to shift in.</summary>
        public void CopyFrom(uint offset, uint length, IntValue source, uint sourceOffset)
        {
            for (uint i = 0; i < length; i++)
                SetCell(offset + i, sourceOffset + i < source.Width && source.GetBit(sourceOffset + i) ? 1 : 0);
        }

        internal DataSet Clone()
        {
            var copy = new DataSet(Type, ChainLength);
            Array.Copy(m_out, copy.m_out, m_out.Length);
            Array.Copy(m_in, copy.m_in, m_in.Length);
            return copy;
        }

        internal void CopyTo(DataSet target)
        {
            target.Resize(ChainLength);
            Array.Copy(m_out, target.m_out, m_out.Length);
            Array.Copy(m_in, target.m_in, m_in.Length);
        }

        /// <summary>
        /// Prints the bits shifted in and captured, TDO end first, with the magic byte's cells
        /// (<paramref name="magicByteLength"/> cells from <paramref name="magicByteOffset"/>) set apart.
        /// </summary>
        public void PrintScan(PrintFormattedTextString print, int magicByteLength, int magicByteOffset)
        {
            string Bits(bool[] cells)
            {
                var sb = new System.Text.StringBuilder();
                for (int i = 0; i < cells.Length; i++)
                {
                    if (magicByteLength > 0 && (i == magicByteOffset || i == magicByteOffset + magicByteLength))
                        sb.Append(' ');
                    sb.Append(cells[i] ? '1' : '0');
                }
                return sb.ToString();
            }
            print($"  TDI: {Bits(m_out)}\n", "");
            print($"  TDO: {Bits(m_in)}\n", "");
        }

        private static byte[] Pack(bool[] bits)
        {
            var bytes = new byte[(bits.Length + 7) / 8];
            for (int i = 0; i < bits.Length; i++)
                if (bits[i])
                    bytes[i / 8] |= (byte)(1 << (i % 8));
            return bytes;
        }

        /// <summary>A copy of the set; the captured cells too when <paramref name="withData"/> is set.</summary>
        public DataSet Clone(bool withData)
        {
            var copy = new DataSet(Type, ChainLength);
            m_out.CopyTo(copy.m_out, 0);
            if (withData)
                m_in.CopyTo(copy.m_in, 0);
            return copy;
        }

        /// <summary>Drops the cells; a data set kept from a scan is released this way once replaced.</summary>
        public void ReleaseBuffers()
        {
            m_out = new bool[0];
            m_in = new bool[0];
        }

        public void Dispose()
        {
        }
    }
}
