/*
 * Opens the older embedded layout stored in a pack file. The ".embeddedViewer.<board>" entry must
 * be a zip holding exactly one file, which is extracted into a new temp dir. The last 8 bytes of
 * that extracted file are then read as a 32-bit length followed by a 32-bit marker, and they
 * locate a zip segment sitting just before them. The returned archive reads that segment through a
 * SegmentStream and is wrapped in ExtractedArchive and LzwArchiveDecorator. Each failing step
 * disposes the temp dir before rethrowing.
 */
using System;
using System.IO;
using System.Linq;
using Ionic.Zip;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Odb.Archive;

namespace MELMELIA.Odb
{
    // Old method of embedding viewer within odb file (up until mid-2017). Retained for backwards compatibility.
    internal class OldEmbeddedLayout
    {
        private readonly PackFileIoContext m_ioContext;

        public OldEmbeddedLayout(PackFileIoContext ioContext)
        {
            m_ioContext = ioContext;
        }

        /// <summary>
        /// For example, board "top" gives ".embeddedViewer.top", the entry name that
        /// ExtractEmbeddedOdb looks up through the io context.
        /// </summary>
        public static string GetEmbeddedFilename(string boardName)
        {
            return ".embeddedViewer." + boardName;
        }

        public IArchive Open(string boardName)
        {
            var (tempDir, embeddedFilename) = ExtractEmbeddedOdb(boardName);

            try
            {
                var (offset, length) = FindOdbSegment(embeddedFilename);

                // ZipFileOpener is given a factory rather than a stream, so each open creates a
                // fresh segment stream over the extracted file using the offset and length read
                // from the trailer.
                var baseArchive = new ZipArchive(new ZipFileOpener(() => OpenEmbeddedZipArchive(embeddedFilename, offset, length)));

                return new LzwArchiveDecorator(new ExtractedArchive(m_ioContext.Filename, tempDir, baseArchive));
            }
            catch
            {
                // If locating the segment or building the archive throws, the temp dir is disposed
                // here, so a failed Open leaves no extracted file behind.
                tempDir.Dispose();
                throw;
            }
        }

        private (TempDir, string) ExtractEmbeddedOdb(string boardName)
        {
            var tempDir = new TempDir();

            try
            {
                var filename = GetEmbeddedFilename(boardName);

                using (var fileIn = m_ioContext.Open(filename, FileAccess.Read, shared: true))
                using (var zipFileIn = ZipFile.Read(fileIn))
                {
                    // Exactly one entry is accepted; an empty zip and a zip with several entries
                    // are both rejected.
                    if (zipFileIn.Entries.Count != 1)
                    {
                        throw new IOException("Invalid embedded layout viewer.");
                    }

                    var zipFileToExtract = zipFileIn.Entries.Single();
                    // An entry whose name, once combined with the temp path, resolves outside the
                    // temp dir (for example one starting with "..\\") is rejected before anything
                    // is extracted.
                    if (!IsInsideDirectory(tempDir.Path, Path.Combine(tempDir.Path, zipFileToExtract.FileName)))
                    {
                        throw new IOException("Invalid embedded layout viewer.");
                    }

                    zipFileToExtract.Extract(tempDir.Path);

                    var path = tempDir.GetPath(zipFileToExtract.FileName);
                    return (tempDir, path);
                }
            }
            catch
            {
                tempDir.Dispose();
                throw;
            }
        }

        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // Trailing separators are trimmed and one is appended, so base "C:\\tmp\\a" becomes
            // prefix "C:\\tmp\\a\\" and a sibling such as "C:\\tmp\\ab\\x" does not match; the
            // comparison ignores case.
            var fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private static (long Offset, long Length) FindOdbSegment(string filename)
        {
            using (var fs = File.Open(filename, FileMode.Open, FileAccess.Read))
            {
                // The length is read before the marker, so their order in the trailer matters.
                fs.Seek(-8, SeekOrigin.End);

                var embeddedLengthBytes = StreamExtensions.ReadInt32(fs);

                var embeddedMagic = StreamExtensions.ReadInt32(fs);
                if (embeddedMagic != 0x13121110)
                {
                    throw new IOException("Invalid embedded layout viewer");
                }

                // Example: a 1000-byte file whose trailer holds length 200 gives start 1000 − 200
                // − 8 = 792, so the segment covers bytes 792 to 991, directly before the trailer.
                var zipFileStart = fs.Length - embeddedLengthBytes - 8 /*len & magic*/;

                return (zipFileStart, embeddedLengthBytes);
            }
        }

        private static Stream OpenEmbeddedZipArchive(string filename, long start, long length)
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                // FileShare.Read lets several segment streams over the same file be open at once;
                // the file stream is disposed here only when creating the SegmentStream throws.
                var fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    return new SegmentStream(fs, start, length);
                }
                catch
                {
                    fs.Dispose();
                    throw;
                }
            });
        }
    }
}
