using System;

namespace Melnotro.SupplyChain.Views.Helpers
{
    public static class DatasheetUriHelper
    {
        /// <summary>
        /// The site a datasheet link points to (its host name without "www."), null for no link.
        /// </summary>
        public static string GetSupplierSource(Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri || string.IsNullOrEmpty(uri.Host))
            {
                return null;
            }

            return uri.Host.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? uri.Host.Substring(4) : uri.Host;
        }

        /// <summary>
        /// The absolute link a URL text stands for (a link without scheme, "//host/...", is taken as
        /// https), null for no or a malformed link.
        /// </summary>
        public static Uri ConvertToUri(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            url = url.Trim();
            if (url.StartsWith("//", StringComparison.Ordinal))
            {
                url = "https:" + url;
            }

            return Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri : null;
        }
    }
}
