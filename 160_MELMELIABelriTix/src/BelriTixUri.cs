using System;

namespace MELMELIA.Help
{
    /// <summary>
    /// Addresses of pages inside help archives: belritix://file/&lt;escaped archive file name&gt;/&lt;path in the archive&gt;.
    /// </summary>
    public static class BelriTixUri
    {
        public const string Scheme = "belritix";
        private const string Prefix = Scheme + "://file/";

        public static Uri Make(string filename, string path)
        {
            return new Uri(Prefix + Uri.EscapeDataString(FixupFilename(filename)) + "/" + (path ?? "").TrimStart('/'));
        }

        public static (string filename, string path) Split(Uri uri)
        {
            return Split(uri.AbsoluteUri);
        }

        public static (string filename, string path) Split(string url)
        {
            if (url == null || !url.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UriFormatException("Not a help address: " + url);
            }

            var rest = url.Substring(Prefix.Length);
            var slash = rest.IndexOf('/');
            var filename = slash < 0 ? rest : rest.Substring(0, slash);
            var path = slash < 0 ? "" : rest.Substring(slash + 1);

            // The query and fragment are not part of the path of the entry.
            var end = path.IndexOfAny(new[] { '?', '#' });
            if (end >= 0)
            {
                path = path.Substring(0, end);
            }
            return (Uri.UnescapeDataString(filename), Uri.UnescapeDataString(path));
        }

        /// <summary>
        /// File names from merges.txt and merge elements: surrounding blanks and quotes go, and back
        /// slashes become forward slashes. A missing name gives "".
        /// </summary>
        public static string FixupFilename(string filename)
        {
            return (filename ?? "").Trim().Trim('"').Replace('\\', '/');
        }
    }
}
