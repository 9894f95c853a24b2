/*
 * Serves one archive entry to Lucene as an IndexInput by reading the whole entry into a byte array
 * up front. Every later read, seek and length query is then answered from an in-memory stream over
 * that array. Clones share the same array but get their own stream, so each keeps an independent
 * position. Reading beyond the end raises IOException.
 */
using System.IO;

using Lucene.Net.Store;

namespace MELMELIA.BelriTix.Business
{
    internal class LuceneZipInput : IndexInput
    {
        private readonly string m_path;
        private readonly byte[] m_bytes;
        private readonly MemoryStream m_stream;

        public LuceneZipInput(IHelpArchive archive, string path)
        {
            m_path = path;

            // The buffer is sized from the archive's reported length; if the entry yields fewer
            // bytes, the rest of the buffer stays zero.
            var length = archive.GetFileLength(path);
            using (var contents = archive.RetrieveContent(path))
            {
                m_bytes = new byte[length];
                // A single Read may return fewer bytes than requested, so keep reading until the
                // buffer is full or the entry ends.
                int total = 0;
                int read;
                while (total < m_bytes.Length && (read = contents.Read(m_bytes, total, m_bytes.Length - total)) > 0)
                {
                    total += read;
                }
            }

            m_stream = new MemoryStream(m_bytes);
        }

        /// <summary>
        /// Used by Clone to wrap an existing buffer without reading the archive again.
        /// </summary>
        public LuceneZipInput(string path, byte[] bytes)
        {
            m_path = path;
            m_bytes = bytes;
            m_stream = new MemoryStream(m_bytes);
        }

        protected override void Dispose(bool disposing)
        {
        }

        public override object Clone()
        {
            var clone = new LuceneZipInput(m_path, m_bytes);
            // Copying the position makes the clone continue from where this input is now; for
            // example, a clone made at position 40 reads byte 40 first.
            clone.m_stream.Position = m_stream.Position;
            return clone;
        }

        public override long FilePointer => m_stream.Position;

        public override long Length()
        {
            return m_stream.Length;
        }

        public override byte ReadByte()
        {
            int value = m_stream.ReadByte();
            if (value < 0)
            {
                throw new IOException("Read past EOF");
            }
            return (byte)value;
        }

        public override void ReadBytes(byte[] b, int offset, int len)
        {
            // MemoryStream.Read returns fewer than len bytes only when the data ends, so a short
            // count means the request ran past the end.
            if (m_stream.Read(b, offset, len) < len)
            {
                throw new IOException("Read past EOF");
            }
        }

        public override void Seek(long pos)
        {
            m_stream.Position = pos;
        }

        public override string ToString()
        {
            return m_path;
        }
    }
}
