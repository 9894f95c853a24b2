using System;
using System.IO;

namespace MELMELIA.IO
{
    /// <summary>
    /// Reader of XJPack files. Only its entry stream is here: the pack layout and its encrypting
    /// stream are not part of this code base (see the README), so nothing creates one yet.
    /// </summary>
    public partial class PackFileReader
    {
        /// <summary>A read-only stream over one pack entry that can be opened again for a second reader.</summary>
        internal sealed class PackFileStream : Stream
        {
            private readonly Func<Stream> m_open;
            private readonly Stream m_inner;

            public PackFileStream(Func<Stream> open)
            {
                m_open = open;
                m_inner = open();
            }

            public PackFileStream Reopen() => new PackFileStream(m_open);

            public override bool CanRead => true;
            public override bool CanSeek => m_inner.CanSeek;
            public override bool CanWrite => false;
            public override long Length => m_inner.Length;
            public override long Position { get => m_inner.Position; set => m_inner.Position = value; }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) => m_inner.Read(buffer, offset, count);
            public override long Seek(long offset, SeekOrigin origin) => m_inner.Seek(offset, origin);
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    m_inner.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
