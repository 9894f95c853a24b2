/*
 * Translates ms-its request URLs into belritix URIs and answers with a redirect. A URL whose local
 * path lacks a .chm file name and a non-empty inner path joined by "::" is logged, and the request
 * is cancelled.
 */
using System;
using System.Diagnostics;
using MELMELIA.Help;
using MELMELIA.IO;

namespace MELMELIA.BelriTix.Business
{
  [SchemeAttribute("ms-its")]
  [Lifetime(Lifetime.InstancePerDependency)]
  internal class MsItsSchemeHandler : Controls.Browser.XJResourceHandler
  {
    public override CefSharp.CefReturnValue ProcessRequestAsync(CefSharp.IRequest request, CefSharp.ICallback callback)
    {
      try
      {
        StatusCode = 302;
        ResponseLength = 0;
        // The 302 sends the browser to the equivalent belritix URL, which HelpSchemeHandler then
        // serves.
        Headers.Add("Location", GetRedirectUrl(request.Url).ToString());
        return CefSharp.CefReturnValue.Continue;
      }
      catch (UriFormatException)
      {
        Trace.WriteLine("Invalid URL: " + request.Url);
        return CefSharp.CefReturnValue.Cancel;
      }
    }

    private static Uri GetRedirectUrl(string url)
    {
      var uri = new Uri(url);
      var separatorPos = uri.LocalPath.IndexOf("::");
      // The separator must not come first and must leave at least one character after it. Example:
      // a local path "help.chm::/a.htm" has it at 8 of length 16, which gives file "help.chm" and
      // path "/a.htm".
      if (separatorPos <= 0 || separatorPos >= uri.LocalPath.Length - 2)
      {
        throw new UriFormatException("Invalid ms-its URL");
      }

      var filename = uri.LocalPath.Remove(separatorPos);
      var path = uri.LocalPath.Substring(separatorPos + 2);

      if (!PathUtils.HasExtension(filename, ".chm"))
      {
        throw new UriFormatException("Invalid ms-its URL");
      }

      return BelriTixUri.Make(filename, path);
    }
  }
}
