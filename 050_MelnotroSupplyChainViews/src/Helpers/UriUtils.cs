using System;
using System.Diagnostics;

namespace Melnotro.SupplyChain.Views.Helpers
{
    /// <summary>
    /// Opens links (datasheets, supplier pages) in the user's browser.
    /// </summary>
    public static class UriUtils
    {
        public static void NavigateUrl(string url)
        {
            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                NavigateUri(uri);
            }
        }

        public static void NavigateUri(Uri uri)
        {
            if (uri != null)
            {
                Process.Start(uri.AbsoluteUri);
            }
        }
    }
}
