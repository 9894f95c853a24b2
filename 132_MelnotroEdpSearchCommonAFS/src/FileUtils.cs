/*
 * Small directory helpers used by the revision cache: checks for empty or missing folders, and
 * creation of a new subfolder under a name that was not yet taken.
 */
using System.IO;
using System.Linq;

namespace Melnotro.Edp.Search.Common.AFS
{
    internal static class FileUtils
    {
        public static bool IsDirectoryEmpty(string path)
        {
            // Enumeration is lazy, so Any stops at the first entry; a missing path makes
            // EnumerateFileSystemEntries throw.
            return !Directory.EnumerateFileSystemEntries(path).Any();
        }

        public static bool IsNonEmptyDirectoryExists(string path)
        {
            // Exists is checked first, so IsDirectoryEmpty is never called on a missing path.
            return Directory.Exists(path) && !IsDirectoryEmpty(path);
        }

        public static string CreateRandomDirectory(string basePath)
        {
            string path = GetRandomDirectory(basePath);
            Directory.CreateDirectory(path);
            return path;
        }

        private static string GetRandomDirectory(string basePath)
        {
            string path;
            // Path.GetRandomFileName gives a new random name each pass; the loop repeats until no
            // directory of that name exists.
            do
            {
                path = Path.Combine(basePath, Path.GetRandomFileName());
            }
            while (Directory.Exists(path));

            return path;
        }
    }
}
