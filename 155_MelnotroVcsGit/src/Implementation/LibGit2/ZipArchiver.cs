/*
 * Writes git tree entries into a zip archive on the given file stream, copying each regular file's
 * blob into a new entry at its path; Dispose must run to complete the archive.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using LibGit2Sharp;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    internal class ZipArchiver : ArchiverBase, IDisposable
    {
        private readonly ZipArchive zipArchive;

        public ZipArchiver(FileStream output)
        {
            zipArchive = new ZipArchive(output, ZipArchiveMode.Create);
        }

        protected override void AddTreeEntry(string path, TreeEntry entry, DateTimeOffset modificationTime)
        {
            switch (entry.Mode)
            {
                // These modes write no zip entry, so symbolic links and submodule references are
                // left out of the archive.
                case Mode.Directory:
                case Mode.SymbolicLink:
                case Mode.GitLink:
                    return;

                case Mode.NonExecutableFile:
                case Mode.NonExecutableGroupWritableFile:
                case Mode.ExecutableFile:
                    {
                        // Both streams close before the next entry is made, as a Create-mode
                        // ZipArchive permits only one open entry at a time.
                        var tempBlob = (Blob)entry.Target;
                        using (Stream stream = zipArchive.CreateEntry(path).Open())
                        using (Stream entryContentStream = tempBlob.GetContentStream())
                        {
                            entryContentStream.CopyTo(stream);
                        }
                    }
                    return;

                default:
                    {
                        string message = string.Format(CultureInfo.InvariantCulture, "Unsupported file mode: {0} (sha1: {1}).", entry.Mode, entry.Target.Sha);
                        throw new InvalidOperationException(message);
                    }
            }
        }

        public void Dispose()
        {
            // Disposing writes the zip's central directory and also closes the FileStream, since
            // leaveOpen was not set.
            zipArchive.Dispose();
        }
    }
}
