using System;
using System.IO;
using System.Linq;
using System.Text;
using CefSharp;

namespace MELMELIA.Controls.Browser
{
    /// <summary>
    /// Serves "resources://name" addresses: "blank" is an empty page; any other name is the
    /// embedded resource of a loaded assembly whose resource name ends with it (with or without an
    /// ".html" ending). Names that match nothing get a 404 page.
    /// </summary>
    internal class ResourceSchemeHandler : XJResourceHandler
    {
        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            var uri = new Uri(request.Url);
            string name = (uri.Host + uri.AbsolutePath).TrimEnd('/');

            MimeType = GetMimeType(name);
            if (string.Equals(name, "blank", StringComparison.OrdinalIgnoreCase))
            {
                Stream = new MemoryStream(Encoding.UTF8.GetBytes("<html><body></body></html>"));
            }
            else
            {
                Stream = FindResource(name);
                if (Stream == null)
                {
                    StatusCode = 404;
                    Stream = new MemoryStream(Encoding.UTF8.GetBytes("<html><body>Resource not found: " + name + "</body></html>"));
                    MimeType = "text/html";
                }
            }

            callback.Continue();
            return CefReturnValue.ContinueAsync;
        }

        private static Stream FindResource(string name)
        {
            string[] endings = { "." + name, "." + name + ".html", "." + name + ".htm" };
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                string match = assembly.GetManifestResourceNames()
                    .FirstOrDefault(r => endings.Any(e => r.EndsWith(e, StringComparison.OrdinalIgnoreCase)));
                if (match != null)
                {
                    return assembly.GetManifestResourceStream(match);
                }
            }
            return null;
        }

        private static string GetMimeType(string name)
        {
            switch (Path.GetExtension(name).ToLowerInvariant())
            {
                case ".css": return "text/css";
                case ".js": return "text/javascript";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".svg": return "image/svg+xml";
                default: return "text/html";
            }
        }
    }
}
