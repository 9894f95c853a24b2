/*
 * Pairs a MelmeliaFile with the canonical absolute path where it lives on disk and the name it is
 * stored under, through the FileOnDiskPackEntry base. Equality requires both paths to match under
 * PathUtils.PathsEqual after forward slashes become backslashes. The hash uses only PathOnDisk.
 */
using System;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    public class ProjectFilePackEntry : FileOnDiskPackEntry, IEquatable<ProjectFilePackEntry>
    {
        public MelmeliaFile ProjectFile { get; }

        public ProjectFilePackEntry(MelmeliaFile file, string storedName)
            : base(GetFullPathOnDisk(file), storedName)
        {
            ProjectFile = file;
        }

        private static string GetFullPathOnDisk(MelmeliaFile file)
        {
            return PathUtils.Canonicalise(file.GetAbsolutePath());
        }

        /// <summary>
        /// The stored name defaults to the file's ProjectFileName.
        /// </summary>
        public ProjectFilePackEntry(MelmeliaFile file)
            : this(file, file.ProjectFileName)
        {
        }

        public override string ToString()
        {
            return ProjectFile.ToString();
        }

        public bool Equals(ProjectFilePackEntry other)
        {
            return other != null && PathsEqual(PathOnDisk, other.PathOnDisk) && PathsEqual(StoredName, other.StoredName);
        }

        public override bool Equals(object obj) => Equals(obj as ProjectFilePackEntry);

        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(PathOnDisk, PathUtils.PathComparer);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Normalises slashes first, so "a/b" and "a\b" compare as equal.
        /// </summary>
        private bool PathsEqual(string a, string b)
        {
            return PathUtils.PathsEqual(a.Replace('/', '\\'), b.Replace('/', '\\'));
        }
    }
}
