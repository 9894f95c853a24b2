using System;
using System.Globalization;
using System.Text;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// The bytes of one file of the job, read as single-byte characters by the parsers.
    /// </summary>
    public sealed class FileContents : IDisposable
    {
        private static readonly Encoding s_encoding = Encoding.GetEncoding(28591);

        private byte[] m_data;

        public FileContents(byte[] data)
        {
            m_data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public int Length => m_data.Length;

        public byte this[int index] => m_data[index];

        /// <summary>
        /// The position of the first <paramref name="c"/> from start up to end; end when there is
        /// none.
        /// </summary>
        public int Scan(char c, int start, int end)
        {
            int i = Array.IndexOf(m_data, (byte)c, start, end - start);
            return i < 0 ? end : i;
        }

        public string GetString(int start, int length) => s_encoding.GetString(m_data, start, length);

        public bool Matches(string text, int start)
        {
            if (start + text.Length > m_data.Length)
            {
                return false;
            }
            for (int i = 0; i < text.Length; i++)
            {
                if (m_data[start + i] != text[i])
                {
                    return false;
                }
            }
            return true;
        }

        public bool TryGetInt(int offset, int length, out int value)
        {
            return int.TryParse(GetString(offset, length), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
        }

        public bool TryGetFloat(int offset, int length, out float value)
        {
            return float.TryParse(GetString(offset, length), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public void Dispose()
        {
            m_data = Array.Empty<byte>();
        }
    }
}
