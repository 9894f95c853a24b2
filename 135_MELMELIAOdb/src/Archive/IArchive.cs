using System;
using System.IO;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// The files of an ODB++ job, named by their path below the job folder; either separator may
    /// be used and case is ignored.
    /// </summary>
    public interface IArchive : IDisposable
    {
        bool FileExists(string filename);

        /// <summary>Whether files can be written to and deleted from the job.</summary>
        bool IsWriteable { get; }

        /// <summary>
        /// Throws FileNotFoundException when the job has no such file.
        /// </summary>
        FileContents GetFileContents(string filename);

        Stream OpenFile(string filename);

        void WriteFile(string filename, Action<TextWriter> write);

        void WriteFile(string filename, Stream contents);

        void DeleteFile(string filename);
    }

    internal static class ArchivePath
    {
        public static string Normalise(string filename)
        {
            return filename.Replace('\\', '/').Trim('/').ToLowerInvariant();
        }

        public static FileContents ReadAll(Stream stream)
        {
            using (stream)
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new FileContents(memory.ToArray());
            }
        }
    }

    /// <summary>
    /// A file of a job archive, stored under its name in the job.
    /// </summary>
    public class ArchivePackEntry : MELMELIA.IO.PackEntry
    {
        private readonly IArchive m_archive;

        public ArchivePackEntry(IArchive archive, string filename) : base(filename)
        {
            m_archive = archive;
        }

        public override Stream Open() => m_archive.OpenFile(StoredName);
    }
}

namespace MELMELIA.Odb.Archive
{
    internal static class StreamExtensions
    {
        /// <summary>
        /// Reads a little-endian 32-bit value; throws at the end of the stream.
        /// </summary>
        public static int ReadInt32(Stream stream)
        {
            var bytes = new byte[4];
            int read = 0;
            while (read < 4)
            {
                int n = stream.Read(bytes, read, 4 - read);
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }
                read += n;
            }
            return BitConverter.ToInt32(bytes, 0);
        }
    }
}
