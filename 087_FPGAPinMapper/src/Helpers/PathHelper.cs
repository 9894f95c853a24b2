/*
 * Converts file paths between absolute and relative forms, using System.Uri to decide what is
 * absolute and to compute relative paths.
 */
using System;
using System.IO;

namespace FPGA.PinMapper.Helpers
{
    internal static class PathHelper
    {
        /// <summary>
        /// A relative path is resolved against the directory of fromPath, e.g. from "C:\P\a.x" the
        /// path "Sub\b.y" becomes "C:\P\Sub\b.y"; an absolute one is returned unchanged.
        /// </summary>
        internal static string GetAbsolutePath(string fromPath, string relativePath)
        {
            if (IsAbsolutePath(relativePath))
                return relativePath;
            return Path.GetFullPath(Path.Combine(GetBasePath(fromPath), relativePath));
        }

        internal static string GetBasePath(string fromPath)
        {
            return Path.GetDirectoryName(fromPath);
        }

        internal static string GetRelativePath(string fromPath, string toPath)
        {
            if (String.IsNullOrEmpty(fromPath))
                throw new ArgumentNullException("fromPath");
            if (String.IsNullOrEmpty(toPath))
                throw new ArgumentNullException("toPath");

            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            // Paths with different URI schemes have no relative form, so toPath is returned as
            // given.
            if (fromUri.Scheme != toUri.Scheme)
                return toPath;

            // MakeRelativeUri from "C:\P\a.x" to "C:\P\Sub\b y" gives "Sub/b%20y"; unescaping and
            // the separator swap turn it into "Sub\b y".
            string relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());
            if (toUri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            return relativePath;
        }

        internal static string GetPath(string path)
        {
            Uri uri;
            // An absolute URI string such as a file URI is turned into its local path; anything
            // else is returned unchanged.
            return Uri.TryCreate(path, UriKind.Absolute, out uri) ? uri.LocalPath : path;
        }

        internal static bool IsAbsolutePath(string path)
        {
            Uri uri;
            return Uri.TryCreate(path, UriKind.Absolute, out uri);
        }
    }
}
