using System;
using System.IO;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.Odb.Archive
{
    /// <summary>
    /// Opens an ODB++ job from a folder or a zip file.
    /// </summary>
    public static class ArchiveFactory
    {
        public static IArchive Get(IIoContext ioContext, string path)
        {
            string fullPath = ioContext.GetFullPath(path);

            if (Directory.Exists(fullPath))
            {
                return new LzwArchiveDecorator(new DirectoryArchive(fullPath));
            }

            if (!File.Exists(fullPath))
            {
                throw new FileNotFoundException($"ODB++ job '{fullPath}' not found", fullPath);
            }

            switch (Path.GetExtension(fullPath).ToUpperInvariant())
            {
                case ".ZIP":
                    var zip = new ZipArchive(new ZipFileOpener(() => new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read)));
                    return new LzwArchiveDecorator(new ExtractedArchive(fullPath, new TempDir(), zip));

                default:
                    throw new OdbException($"Unrecognised extension for ODB++ job: {Path.GetExtension(fullPath)}");
            }
        }

        /// <summary>
        /// The layout of a board embedded in a pack file. The pack-file format is not in the code
        /// base (commoncs refuses every pack operation), so there is none to read.
        /// </summary>
        public static IArchive GetEmbeddedViewer(IIoContext packIoContext, string board)
            => throw new NotSupportedException($"The embedded layout of board '{board}' cannot be read: the pack-file format is not available.");
    }
}
