using System;

using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public static class IApplicationConfigSettingsExtensions
    {
        /// <summary>
        /// Check if the setting name exists, and if so, attempt to interpret it
        /// as a URL.  Also, check for an override to the website host used - if
        /// present, return a result that uses the custom website host.
        /// </summary>
        public static string GetUrl(this IApplicationConfigSettings settings, string name, string defaultValue = null)
        {
            string urlString = settings.Get(name, defaultValue);
            if (urlString == null) return null;
            // The URL is rewritten only when a WebsiteHost setting exists; otherwise the
            // configured value is returned unchanged.
            string overriddenHost = settings.Get(nameof(AppConfig.WebsiteHost), null);
            if (overriddenHost == null) return urlString;
            // A value that is not an absolute URL is reported and returned as it is, so the lookup
            // itself never fails.
            if (!Uri.TryCreate(urlString, UriKind.Absolute, out Uri url))
            {
                OutputSource.Error.WriteLine("Warning: failed to parse URL " + urlString);
                return urlString;
            }
            UriBuilder urlBuilder = new UriBuilder(url) { Host = overriddenHost };
            // If overriding the host and the original URL pointed to the default port for a protocol,
            // don't reuse the port - otherwise a custom WebsiteHost won't work on a non-default back-end port
            if (url.IsDefaultPort) urlBuilder.Port = -1;
            // Scheme, path and query are kept; only the host changes, and the port is dropped when
            // it was the scheme's default.
            return urlBuilder.ToString();
        }
    }
}
