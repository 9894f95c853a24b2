/*
 * Serves belritix requests by splitting the URL into an archive file name and an inner path. On a
 * worker thread it then opens the archive through the factory and streams that entry back, with a
 * MIME type taken from the extension. CEF is told to wait, and the callback resumes the request
 * once the response fields or an error status are set.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MELMELIA.Help;

namespace MELMELIA.BelriTix.Business
{
  [SchemeAttribute("belritix")]
  [Lifetime(Lifetime.InstancePerDependency)]
  internal class HelpSchemeHandler : Controls.Browser.XJResourceHandler
  {
    public HelpSchemeHandler(IHelpArchiveFactory archiveFactory)
    {
      m_archiveFactory = archiveFactory;
    }

    public override CefSharp.CefReturnValue ProcessRequestAsync(CefSharp.IRequest request, CefSharp.ICallback callback)
    {
      try
      {
        // A URL that does not split throws UriFormatException, which cancels the request.
        var (filename, path) = BelriTixUri.Split(request.Url);

        Task.Run(() =>
        {
          try
          {
            var archive = m_archiveFactory.Open(filename);
            Stream = archive.RetrieveContent(path);
            MimeType = DetectMimeType(path);
            ResponseLength = (int)Stream.Length;
            AutoDisposeStream = true;
          }
          catch (IOException)
          {
            // I/O failures, including a missing archive entry, become 404 and anything else
            // becomes 500; in both cases callback.Continue still runs.
            StatusCode = 404;
          }
          catch
          {
            StatusCode = 500;
          }

          callback.Continue();
        });

        return CefSharp.CefReturnValue.ContinueAsync;
      }
      catch (UriFormatException)
      {
        return CefSharp.CefReturnValue.Cancel;
      }
    }

    private static string DetectMimeType(string path)
    {
      // Matching uses the lower-cased extension, so .HTM and .htm map alike; unknown or missing
      // extensions fall back to text/plain.
      switch (Path.GetExtension(path).ToLowerInvariant())
      {
        case ".html":
        case ".htm":
          return "text/html";
        case ".js":
          return "text/javascript";
        case ".css":
          return "text/css";
        case ".gif":
          return "image/gif";
        case ".jpeg":
        case ".jpg":
          return "image/jpeg";
        case ".png":
          return "image/png";
        default:
          return "text/plain";
      }
    }

    private readonly IHelpArchiveFactory m_archiveFactory;
  }
}
