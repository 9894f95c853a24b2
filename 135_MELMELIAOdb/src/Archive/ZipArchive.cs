using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// Opens the zip stream of a job; each call gives a fresh stream.
    /// </summary>
    public class ZipFileOpener
    {
        private readonly Func<Stream> m_open;

        public ZipFileOpener(Func<Stream> open)
        {
            m_open = open;
        }

        public Stream Open() => m_open();
    }

    /// <summary>
    /// A job packed in a zip file, read only. The job folder is the one holding matrix/matrix.
    /// </summary>
    public class ZipArchive : IArchive
    {
        private readonly Stream m_stream;
        private readonly ZipFile m_zip;
        private readonly Dictionary<string, ZipEntry> m_entries = new Dictionary<string, ZipEntry>();

        public ZipArchive(ZipFileOpener opener)
        {
            m_stream = opener.Open();
            try
            {
                m_zip = ZipFile.Read(m_stream);
            }
            catch
            {
                m_stream.Dispose();
                throw;
            }

            var files = m_zip.Entries.Where(e => !e.IsDirectory).ToList();
            string matrix = files.Select(e => ArchivePath.Normalise(e.FileName))
                .Where(n => n == "matrix/matrix" || n.EndsWith("/matrix/matrix"))
                .OrderBy(n => n.Length)
                .FirstOrDefault();
            if (matrix == null)
            {
                Dispose();
                throw new OdbException("No ODB++ job found in the zip file");
            }

            string prefix = matrix.Substring(0, matrix.Length - "matrix/matrix".Length);
            foreach (var entry in files)
            {
                string name = ArchivePath.Normalise(entry.FileName);
                if (name.StartsWith(prefix))
                {
                    m_entries[name.Substring(prefix.Length)] = entry;
                }
            }
        }

        public bool FileExists(string filename) => m_entries.ContainsKey(ArchivePath.Normalise(filename));

        public FileContents GetFileContents(string filename) => ArchivePath.ReadAll(OpenFile(filename));

        public Stream OpenFile(string filename)
        {
            if (!m_entries.TryGetValue(ArchivePath.Normalise(filename), out ZipEntry entry))
            {
                throw new FileNotFoundException($"{filename} not found in the zip file", filename);
            }

            // Entries share the zip stream, so one is extracted at a time.
            var memory = new MemoryStream();
            lock (m_zip)
            {
                entry.Extract(memory);
            }
            memory.Position = 0;
            return memory;
        }

        public bool IsWriteable => false;

        public void WriteFile(string filename, Action<TextWriter> write) => throw new NotSupportedException("The zip file is read only");

        public void WriteFile(string filename, Stream contents) => throw new NotSupportedException("The zip file is read only");

        public void DeleteFile(string filename) => throw new NotSupportedException("The zip file is read only");

        public void Dispose()
        {
            m_zip.Dispose();
            m_stream.Dispose();
        }

        public override string ToString() => m_zip.Name ?? "zip";
    }

    /// <summary>
    /// A read-only window onto part of a stream, from start for length bytes.
    /// </summary>
    public class SegmentStream : Stream
    {
        private readonly Stream m_inner;
        private readonly long m_start;
        private readonly long m_length;
        private long m_position;

        public SegmentStream(Stream inner, long start, long length)
        {
            if (start < 0 || length < 0 || start + length > inner.Length)
            {
                throw new IOException("Segment lies outside the stream");
            }
            m_inner = inner;
            m_start = start;
            m_length = length;
        }

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => false;
        public override long Length => m_length;

        public override long Position
        {
            get => m_position;
            set => Seek(value, SeekOrigin.Begin);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            count = (int)Math.Min(count, m_length - m_position);
            if (count <= 0)
            {
                return 0;
            }
            m_inner.Position = m_start + m_position;
            int read = m_inner.Read(buffer, offset, count);
            m_position += read;
            return read;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            long target = origin == SeekOrigin.Begin ? offset : origin == SeekOrigin.Current ? m_position + offset : m_length + offset;
            if (target < 0)
            {
                throw new IOException("Seek before the start of the segment");
            }
            m_position = target;
            return m_position;
        }

        public override void Flush()
        {
        }

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
