using System;
using System.IO;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>
    /// A file offered for the report. Two items are equal when both the path and the delete flag match.
    /// </summary>
    public class FileItem : IEquatable<FileItem>
    {
        public string FullPath { get; }

        public bool DeleteAfterSend { get; }

        /// <summary>Whether the user keeps the file in the report (the details view's check box).</summary>
        public bool Included { get; set; } = true;

        public FileItem(string fullPath, bool deleteAfterSend)
        {
            FullPath = fullPath;
            DeleteAfterSend = deleteAfterSend;
        }

        public string FileName => Path.GetFileName(FullPath);

        public long Length => File.Exists(FullPath) ? new FileInfo(FullPath).Length : 0;

        public bool Equals(FileItem other)
        {
            return other != null
                && string.Equals(FullPath, other.FullPath, StringComparison.OrdinalIgnoreCase)
                && DeleteAfterSend == other.DeleteAfterSend;
        }

        public override bool Equals(object obj) => Equals(obj as FileItem);

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullPath ?? string.Empty) ^ DeleteAfterSend.GetHashCode();
        }
    }
}
