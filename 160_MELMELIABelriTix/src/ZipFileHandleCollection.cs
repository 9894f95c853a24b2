using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace MELMELIA.IO
{
    /// <summary>
    /// Open handles on one zip file. A ZipFile must not be read from two threads at once, so each
    /// caller acquires a handle of its own; released handles are kept for the next caller.
    /// </summary>
    public sealed class ZipFileHandleCollection : IDisposable
    {
        private readonly string m_filename;
        private readonly Stack<ZipFile> m_free = new Stack<ZipFile>();
        private bool m_isDisposed;

        public ZipFileHandleCollection(string filename)
        {
            m_filename = filename;
        }

        public Handle Acquire()
        {
            lock (m_free)
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException(m_filename);
                }
                return new Handle(this, m_free.Count > 0 ? m_free.Pop() : ZipFile.Read(m_filename));
            }
        }

        private void Release(ZipFile file)
        {
            lock (m_free)
            {
                if (m_isDisposed)
                {
                    file.Dispose();
                }
                else
                {
                    m_free.Push(file);
                }
            }
        }

        public void Dispose()
        {
            lock (m_free)
            {
                m_isDisposed = true;
                while (m_free.Count > 0)
                {
                    m_free.Pop().Dispose();
                }
            }
        }

        public sealed class Handle : IDisposable
        {
            private readonly ZipFileHandleCollection m_owner;
            private ZipFile m_file;

            internal Handle(ZipFileHandleCollection owner, ZipFile file)
            {
                m_owner = owner;
                m_file = file;
            }

            public ZipFile File => m_file ?? throw new ObjectDisposedException(nameof(Handle));

            public void Dispose()
            {
                var file = m_file;
                m_file = null;
                if (file != null)
                {
                    m_owner.Release(file);
                }
            }
        }
    }

    /// <summary>
    /// A read-only stream that disposes another object (such as the zip handle it reads through) with itself.
    /// </summary>
    public sealed class DisposerStream : Stream
    {
        private readonly Stream m_inner;
        private readonly IDisposable m_owned;

        public DisposerStream(Stream inner, IDisposable owned)
        {
            m_inner = inner;
            m_owned = owned;
        }

        public override bool CanRead => m_inner.CanRead;
        public override bool CanSeek => m_inner.CanSeek;
        public override bool CanWrite => false;
        public override long Length => m_inner.Length;
        public override long Position { get => m_inner.Position; set => m_inner.Position = value; }
        public override void Flush() => m_inner.Flush();
        public override int Read(byte[] buffer, int offset, int count) => m_inner.Read(buffer, offset, count);
        public override long Seek(long offset, SeekOrigin origin) => m_inner.Seek(offset, origin);
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inner.Dispose();
                m_owned.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public static class ZipExtensions
    {
        /// <summary>
        /// The errors the zip library raises for unreadable or damaged archives.
        /// </summary>
        public static bool IsZipException(this Exception e)
        {
            return e is ZipException || e is BadCrcException || e is BadReadException || e is BadStateException;
        }

        /// <summary>
        /// Reads the remaining lines; blank lines are dropped unless keepBlankLines is set.
        /// </summary>
        public static IEnumerable<string> ReadAllLines(this TextReader reader, bool keepBlankLines)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (keepBlankLines || line.Trim().Length > 0)
                {
                    yield return line;
                }
            }
        }
    }
}
