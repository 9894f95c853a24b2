// Stand-in for the XJPack pack-file format (entry table, compression and encryption), which is not
// in the code base: every operation refuses with a PackFileException, so a pack file cannot be opened.
using System;
using System.Collections.Generic;
using System.IO;

namespace MELMELIA.IO
{
    internal partial class PackFileReader : IDisposable
    {
        private const string Unavailable = "The XJPack pack file format is not available in this build.";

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

    internal struct PackFileHeader
    {
        public uint ContentLength;
    }

    internal enum CompactMode
    {
        Default,
    }
}
