using System;
using System.IO;

namespace Melnotro.Designer.SystemDesign.Helpers
{
    internal static class PathHelper
    {
        #region Methods

        internal static string GetAbsolutePath(string fromPath, string relativePath)
        {
            // An absolute path is returned unchanged and fromPath is ignored.
            if (IsAbsolutePath(relativePath))
                return relativePath;
            // For example, fromPath "C:\a\b.xml" with "..\c.xml" combines to "C:\a\..\c.xml", and
            // GetFullPath then normalizes it to "C:\c.xml".
            return Path.GetFullPath(Path.Combine(GetDirectoryName(fromPath), relativePath));
        }

        internal static string GetRelativePath(string fromPath, string toPath)
        {
            if (String.IsNullOrEmpty(fromPath))
                throw new ArgumentNullException("fromPath");

            if (String.IsNullOrEmpty(toPath))
                throw new ArgumentNullException("toPath");

            // Both inputs must be absolute, because new Uri throws UriFormatException for a
            // relative string.
            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            if (fromUri.Scheme != toUri.Scheme)
            {
                // Paths with different schemes, such as a file and an http URI, have no relative
                // form, so the target comes back unchanged.
                return toPath;
            }

            // fromPath is treated as a file, so its last segment is dropped. "C:\a\b.xml" to
            // "C:\a\c\d.xml" gives "c/d.xml". Unescaping turns "%20" back into spaces.
            string relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());

            if (toUri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
            {
                // URI results use "/", so file paths are converted back to the platform separator,
                // for example "c\d.xml".
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        internal static string GetPath(string path)
        {
            // relative path will be handled as system path.
            Uri uri;
            if (!Uri.TryCreate(path, UriKind.Absolute, out uri))
            {
                return path;
            }
            return uri.LocalPath;
        }

        internal static bool IsAbsolutePath(string path)
        {
            Uri uri;
            return Uri.TryCreate(path, UriKind.Absolute, out uri);
        }

        internal static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        internal static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        #endregion
    }
}
