using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.Reflection;

namespace MELMELIA.Controls
{
    /// <summary>
    /// One path per enum field. Targets without this attribute go through the redirect endpoint.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class WebsiteTargetUrlAttribute : Attribute
    {
        public string Path { get; }

        public WebsiteTargetUrlAttribute(string path) => Path = path;
    }

    public static partial class Website
    {
        private const string MelmeliaBaseUrl = "https://www.vendor.example";

        // The app/redirect endpoint requires 'id' parameter
        private const string RedirectPath = "/app/redirect/";

        /// <summary>
        /// Opens the target with no extra query parameters.
        /// </summary>
        public static void Open(this WebsiteTarget target, IWin32Window window)
        {
            Open(target, window, new HttpQueryValues());
        }

        public static void Open(this WebsiteTarget target, IWin32Window window, HttpQueryValues parameters)
        {
            Uri uri = target.GetUri(parameters);
            Open(uri, window);
        }

        /// <summary>
        /// version is always sent. xjlink carries the given link's serial, or that of the first in
        /// XJLink.All, and is left out when there is none.
        /// </summary>
        public static void OpenSupportForm(IWin32Window window, XJLink specificXJLink = null)
        {
            var parameters = new HttpQueryValues
            {
                {"version", MelmeliaVersion.CurrentString}
            };

            XJLink xjlink = specificXJLink ?? XJLink.All.FirstOrDefault();

            if (xjlink != null)
            {
                parameters.Add("xjlink", xjlink.SerialNumber.ToString());
            }

            Open(WebsiteTarget.ContactSupport, window, parameters);
        }

        /// <summary>
        /// Get fully formed website URL with optional query parameters.
        /// - Check <see cref="WebsiteTarget" /> for pre-amble values.
        /// </summary>
        public static Uri GetUri(this WebsiteTarget target, HttpQueryValues parameters = null)
        {
            // id is added first, so it comes before the caller's parameters in the query.
            var query = new HttpQueryValues();

            // If the target has a site mapped path use that
            // Faster than the control redirection mid-way
            
            string path;
            WebsiteTargetUrlAttribute targetPath = target.GetAttribute<WebsiteTargetUrlAttribute>();

            if (targetPath == null)
            {
                // Else use the redirect PHP to resolve the 'Path' from an Enum value
                // Safer but slower on page load

                string targetId = EnumStringAttribute.ToString(target);
                query.Add("id", targetId);
                path = RedirectPath;
            }
            else
            {
                // The path is appended straight to the base URL, so attribute paths need a leading
                // '/'.
                path = targetPath.Path;
            }

            // Add any other query parameters
            if (parameters != null)
            {
                query.Add(parameters);
            }

            // Build the entire URL
            var builder = new UriBuilder(MelmeliaBaseUrl + path)
            {
                Query = query.ToString()
            };

            return builder.Uri;
        }
    }
}
