using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELMELIA.IO
{
    /// <summary>
    /// Path checks and conversions. Paths compare ignoring case and separator style, as on the
    /// Windows file systems the projects come from.
    /// </summary>
    public static class PathUtils
    {
        private static readonly char[] Separators = { '\\', '/' };

        public static StringComparer PathComparer { get; } = StringComparer.OrdinalIgnoreCase;

        public static bool IsPathValid(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }

        public static bool IsFileNameValid(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public static bool IsDirectoryNameValid(string directory)
        {
            return IsPathValid(directory);
        }

        /// <summary>Throws <see cref="InvalidFilenameException"/> for a path that is not valid.</summary>
        public static void ValidatePath(string path)
        {
            if (!IsPathValid(path))
                throw new InvalidFilenameException("Invalid path", path);
        }

        public static void ValidateDirectoryName(string directory)
        {
            if (!IsDirectoryNameValid(directory))
                throw new InvalidFilenameException("Invalid directory name", directory);
        }

        public static bool IsAbsolute(string path)
        {
            return !string.IsNullOrEmpty(path) && Path.IsPathRooted(path);
        }

        /// <summary>Full path with one separator style and no trailing separator.</summary>
        public static string Canonicalise(string path)
        {
            // MelmeliaFile canonicalises invalid names too (an empty file's ""): they are kept as they are.
            if (!IsPathValid(path))
                return path;
            string normal = path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            // A relative path (a project file's name) stays relative: only its "." and ".." parts are resolved.
            if (!Path.IsPathRooted(normal))
            {
                var parts = new List<string>();
                foreach (string part in normal.Split(Path.DirectorySeparatorChar).Where(p => p.Length > 0 && p != "."))
                {
                    if (part == ".." && parts.Count > 0 && parts[parts.Count - 1] != "..")
                        parts.RemoveAt(parts.Count - 1);
                    else
                        parts.Add(part);
                }
                return string.Join(Path.DirectorySeparatorChar.ToString(), parts);
            }
            string full = Path.GetFullPath(normal);
            string root = Path.GetPathRoot(full);
            return full.Length > root.Length ? full.TrimEnd(Path.DirectorySeparatorChar) : full;
        }

        private static string Normalise(string path)
        {
            return path?.Replace('/', '\\').TrimEnd('\\');
        }

        public static bool PathsEqual(string pathA, string pathB)
        {
            return PathComparer.Equals(Normalise(pathA), Normalise(pathB));
        }

        /// <summary>Hash code for <paramref name="path"/> that agrees with <see cref="PathsEqual"/>.</summary>
        public static int GetPathHashCode(string path)
        {
            return PathComparer.GetHashCode(Normalise(path));
        }

        public static int ComparePaths(string pathA, string pathB)
        {
            return PathComparer.Compare(Normalise(pathA), Normalise(pathB));
        }

        public static bool HasExtension(string path, string extension)
        {
            return string.Equals(Path.GetExtension(path), extension.StartsWith(".") ? extension : "." + extension, StringComparison.OrdinalIgnoreCase);
        }

        public static bool HasAnyExtension(string path, IEnumerable<string> extensions)
        {
            return extensions.Any(e => HasExtension(path, e));
        }

        /// <summary>Whether <paramref name="path"/> lies inside <paramref name="directory"/> (given with a trailing separator).</summary>
        public static bool IsInDirectory(string directory, string path)
        {
            return Normalise(path).StartsWith(Normalise(directory) + "\\", StringComparison.OrdinalIgnoreCase)
                || (directory.Length > 0 && Separators.Contains(directory[directory.Length - 1]) && PathsEqual(directory, path));
        }

        public static bool IsContainedWithin(string directory, string path)
        {
            return PathsEqual(directory, path) || IsInDirectory(directory, path);
        }

        public static List<string> Split(string path)
        {
            return path.Split(Separators, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// <paramref name="path"/> relative to <paramref name="basePath"/>; the base names a
        /// directory only when it ends in a separator, otherwise its last part is a file name.
        /// </summary>
        public static string MakeRelative(string basePath, string path)
        {
            string baseDir = basePath.Length > 0 && Separators.Contains(basePath[basePath.Length - 1])
                ? basePath : Path.GetDirectoryName(basePath) ?? "";
            return MakeRelativeToDirectory(baseDir, path);
        }

        /// <summary>
        /// Null for no path (the designer plug-ins' netlist settings without a netlist of the user's).
        /// </summary>
        public static string MakeRelativeToDirectory(string directory, string path)
        {
            if (path == null)
                return null;
            var from = Split(Path.GetFullPath(directory));
            var to = Split(Path.GetFullPath(path));
            int common = 0;
            while (common < from.Count && common < to.Count && PathComparer.Equals(from[common], to[common]))
                ++common;
            if (common == 0)
                return path;
            var parts = Enumerable.Repeat("..", from.Count - common).Concat(to.Skip(common));
            return string.Join(Path.DirectorySeparatorChar.ToString(), parts);
        }

        public static string MakeAbsolute(string path, string basePath)
        {
            return IsAbsolute(path) ? path : Path.GetFullPath(Path.Combine(basePath, path));
        }

        public static string FindCommonParentDirectory(string pathA, string pathB)
        {
            var a = Split(pathA);
            var b = Split(pathB);
            int common = 0;
            while (common < a.Count && common < b.Count && PathComparer.Equals(a[common], b[common]))
                ++common;
            string joined = string.Join(Path.DirectorySeparatorChar.ToString(), a.Take(common));
            return pathA.StartsWith("/") ? "/" + joined : joined;
        }

        public static string ReplaceInvalidChars(string fileName, char replacement)
        {
            var invalid = Path.GetInvalidFileNameChars();
            return new string(fileName.Select(c => invalid.Contains(c) ? replacement : c).ToArray());
        }

        /// <summary>Shortens a path to at most <paramref name="maxChars"/> characters by replacing middle folders with "...".</summary>
        public static string Compact(string path, int maxChars)
        {
            if (path == null || path.Length <= maxChars)
                return path;
            string file = Path.GetFileName(path);
            int keep = maxChars - file.Length - 4;
            return keep > 0 ? path.Substring(0, keep) + "...\\" + file : "..." + file.Substring(Math.Max(0, file.Length - maxChars + 3));
        }
    }
}
