using System;

namespace MELMELIA.Common
{
    public static class UriExtensions
    {
        /// <summary>
        /// Appends a relative path to the path of the address; a null or empty path gives the address unchanged.
        /// </summary>
        public static Uri AppendPath(this Uri uri, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return uri;
            }

            var text = uri.AbsoluteUri;
            return new Uri(text.EndsWith("/") ? text + path.TrimStart('/') : text + "/" + path.TrimStart('/'));
        }
    }
}
