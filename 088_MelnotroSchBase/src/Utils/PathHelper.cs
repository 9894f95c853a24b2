/*
 * String-only path helpers that scan characters against the platform separators instead of
 * validating paths. They cover extension and file name extraction, directory nesting checks,
 * rootedness tests and joining without checks.
 */
using System;
using System.IO;


namespace Melnotro.Sch.Base.Utils
{
    public static class PathHelper
    {
        public static String GetExtension(String path)
        {
            if (path == null)
                return null;
            int length = path.Length;
            // Scans backward; the first '.' seen before any separator decides the extension, e.g.
            // "dir/a.b.txt" gives ".txt" and "dir.x/file" gives "".
            for (int i = length; --i >= 0;)
            {
                char ch = path[i];
                if (ch == '.')
                {
                    // A trailing dot, as in "file.", counts as no extension.
                    if (i != length - 1)
                        return path.Substring(i, length - i);
                    else
                        return String.Empty;
                }
                if (ch == Path.DirectorySeparatorChar || ch == Path.AltDirectorySeparatorChar || ch == Path.VolumeSeparatorChar)
                    break;
            }
            return String.Empty;
        }

        public static bool HasExtension(string path)
        {
            return GetExtension(path).Length > 0;
        }

        // Returns the directory path of a full path string
        public static String GetDirectoryName(String path)
        {
            try
            {
                // Exceptions such as invalid characters, as well as a null result for a root path,
                // all become an empty string.
                return Path.GetDirectoryName(path) ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// True only when some strict ancestor of directory equals baseDirectory ignoring case:
        /// "C:\a\b\c" with base "C:\a" walks "C:\a\b", then "C:\a", and matches. A directory equal
        /// to the base gives false.
        /// </summary>
        public static bool IsSubdirectoryOfAnother(this string directory, string baseDirectory)
        {
            if (directory != null
                && baseDirectory != null
                && directory.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
            {
                string directoryName = GetDirectoryName(directory);
                // The walk stops once a parent is shorter than the base, since no shorter string
                // can equal it; matching is exact text, so a base ending in a separator never
                // equals a parent.
                while (directoryName.Length > 0 && directoryName.Length >= baseDirectory.Length)
                {
                    if (directoryName.Equals(baseDirectory, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                    directoryName = GetDirectoryName(directoryName);
                }
            }
            return false;
        }

        // Returns the name of the file
        public static String GetFileName(this String path)
        {
            // Returns the text after the last separator; a path with no separator is returned
            // whole, and null stays null.
            if (path != null)
            {
                int length = path.Length;
                for (int i = length; --i >= 0;)
                {
                    char ch = path[i];
                    if (ch == Path.DirectorySeparatorChar || ch == Path.AltDirectorySeparatorChar || ch == Path.VolumeSeparatorChar)
                        return path.Substring(i + 1, length - i - 1);
                }
            }
            return path;
        }

        public static String GetFileNameWithoutExtension(this String path)
        {
            path = GetFileName(path);
            if (path == null)
                return null;
            int i;
            // Strips from the last dot of the file name only, so "dir.v/a.b.c" gives "a.b".
            return (i = path.LastIndexOf('.')) == -1 ?
                path : // No path extension found
                path.Substring(0, i);
        }

        public static bool IsPathRooted(String path)
        {
            if (path != null)
            {
                int length = path.Length;
                // A leading separator or a volume separator at index 1 counts as rooted, so
                // "C:foo" is rooted.
                if ((length >= 1 && (path[0] == Path.DirectorySeparatorChar || path[0] == Path.AltDirectorySeparatorChar))
                    || (length >= 2 && path[1] == Path.VolumeSeparatorChar))
                    return true;
            }
            return false;
        }

        public static bool IsUNCPath(string path)
        {
            // Needs two leading primary separators; a null or one-character path fails the lifted
            // comparison and returns false.
            if (path?.Length >= 2)
                return path[0] == Path.DirectorySeparatorChar && path[1] == Path.DirectorySeparatorChar;
            return false;
        }

        /// <summary>
        /// Arguments must not be null. A rooted second path replaces the first, as does an empty
        /// first path.
        /// </summary>
        public static string CombineNoChecks(string path1, string path2)
        {
            if (path2.Length == 0)
                return path1;
            if (path1.Length == 0 || IsPathRooted(path2))
                return path2;
            char ch = path1[path1.Length - 1];
            // A backslash is inserted only when path1 does not already end with a separator, e.g.
            // "a" and "b" give "a\b".
            if (ch != Path.DirectorySeparatorChar && ch != Path.AltDirectorySeparatorChar && ch != Path.VolumeSeparatorChar)
                return path1 + "\\" + path2;
            return path1 + path2;
        }
    }
}
