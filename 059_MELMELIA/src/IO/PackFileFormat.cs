// Stand-in for the XJPack pack-file format (entry table, compression and encryption), which is not
// in the code base: every operation refuses with a PackFileException, so a pack file cannot be opened.
using System;
using System.Collections.Generic;
using System.IO;

namespace MELMELIA.IO
{
    public partial class PackFileReader : IDisposable
    {
        internal const string Unavailable = "The XJPack pack file format is not available in this build.";

        public PackFileReader(string filename)
            : this(filename, false)
        {
        }

        public PackFileReader(string filename, bool writeable)
        {
            throw new PackFileException(Unavailable);
        }

        public IEnumerable<string> Files => throw new PackFileException(Unavailable);

        public bool Contains(string filename) => throw new PackFileException(Unavailable);

        public void Extract(string filename, string destination) => throw new PackFileException(Unavailable);

        public Stream Open(string filename, OpenOptions options) => throw new PackFileException(Unavailable);

        public PackFileHeader FindEntry(string filename) => throw new PackFileException(Unavailable);

        public void Dispose()
        {
        }
    }

    internal sealed class PackFileWriter : IDisposable
    {
        /// <summary>The end-of-output marker written for an empty compressed entry (its bytes are part of the absent format).</summary>
        public static byte[] EmptyCompressedFile => throw new PackFileException(PackFileReader.Unavailable);

        public PackFileWriter(PackFileReader reader)
        {
            throw new PackFileException("The XJPack pack file format is not available in this build.");
        }

        public CompactMode CompactOnClose { get; set; }

        public void Add(Stream contents, string storedName) => throw new NotSupportedException();

        public void Remove(string storedName) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }

    /// <summary>The scrambling stream of pack entries and library contents: refuses, as the rest of the format.</summary>
    internal static class PackFileEncryptingStream
    {
        public static Stream CreateWriter(Stream output, int bufferSize) => throw new PackFileException(PackFileReader.Unavailable);

        public static Stream CreateReader(Stream input, int bufferSize) => throw new PackFileException(PackFileReader.Unavailable);
    }

    public struct PackFileHeader
    {
        public uint ContentLength;
    }

    internal enum CompactMode
    {
        Default,
    }
}
