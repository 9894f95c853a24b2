/*
 * Steers the embedded browser's navigation and new-window requests. Launch URLs go to the launch
 * handler instead of being loaded, and tab or popup targets are routed by scheme: they are raised
 * through OpenUrlInTab, opened in a help view for their file, or handed to the launch handler.
 */
using System;
using MELMELIA.Help;

namespace MELMELIA.BelriTix.Business
{
  [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Help)]
  internal class RequestHandler : CefSharp.Handler.RequestHandler, IHelpRequestHandler, CefSharp.ILifeSpanHandler
  {
    public event EventHandler<Uri> OpenUrlInTab;

    public RequestHandler(Controls.IUiInvoker uiInvoker, ILaunchSchemeHandler launchHandler, IHelpViewFactory viewFactory, Config config)
    {
      m_uiInvoker = uiInvoker;
      m_launchHandler = launchHandler;
      m_viewFactory = viewFactory;
      m_config = config;
    }

    protected override bool OnBeforeBrowse(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, CefSharp.IRequest request, bool userGesture, bool isRedirect)
    {
      // Returning true cancels the navigation, so the page does not load a launch URL; other URLs
      // fall through to the default handling.
      if (Uri.TryCreate(request.Url, UriKind.RelativeOrAbsolute, out var uri) && uri.Scheme == "launch")
      {
        m_launchHandler.Launch(uri);
        return true;
      }

      return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
    }

    protected override bool OnOpenUrlFromTab(CefSharp.IWebBrowser chromiumWebBrowser, CefSharp.IBrowser browser, CefSharp.IFrame frame, string targetUrl, CefSharp.WindowOpenDisposition targetDisposition, bool userGesture)
    {
      // Each tab-opening request is handled here and the default is cancelled; new Uri throws on a
      // malformed target.
      OpenInTab(new Uri(targetUrl));
      return true;
    }

    bool CefSharp.ILifeSpanHandler.OnBeforePopup(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser, CefSharp.IFrame frame, string targetUrl, string targetFrameName,
        CefSharp.WindowOpenDisposition targetDisposition, bool userGesture, CefSharp.IPopupFeatures popupFeatures, CefSharp.IWindowInfo windowInfo, CefSharp.IBrowserSettings browserSettings, ref bool noJavascriptAccess, out CefSharp.IWebBrowser newBrowser)
    {
      // Only foreground-tab requests are acted on: an empty or "_blank" frame name opens a tab,
      // "_window" opens a separate help view, and anything else is dropped. Returning true with a
      // null browser stops CEF from creating its own popup in every case.
      if (targetDisposition == CefSharp.WindowOpenDisposition.NewForegroundTab
        && (targetFrameName == "" || targetFrameName == "_blank"))
      {
        OpenInTab(new Uri(targetUrl));
      }
      else if (targetDisposition == CefSharp.WindowOpenDisposition.NewForegroundTab
        && targetFrameName == "_window")
      {
        OpenInNewWindow(new Uri(targetUrl));
      }

      newBrowser = null;
      return true;
    }

    void CefSharp.ILifeSpanHandler.OnAfterCreated(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser)
    {
    }

    bool CefSharp.ILifeSpanHandler.DoClose(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser)
    {
      // Returning false lets the browser close normally.
      return false;
    }

    void CefSharp.ILifeSpanHandler.OnBeforeClose(CefSharp.IWebBrowser browserControl, CefSharp.IBrowser browser)
    {
    }

    /// <summary>
    /// Only belritix stays inside the viewer. launch, http and https go to the launch handler, and
    /// other schemes are ignored.
    /// </summary>
    private void OpenInTab(Uri url)
    {
      switch (url.Scheme)
      {
        case "belritix":
          // Subscribers are invoked through the UI invoker's Post, not directly on the calling
          // thread.
          m_uiInvoker.Post(() => OpenUrlInTab?.Invoke(this, url));
          break;
        case "launch":
        case "http":
        case "https":
          m_launchHandler.Launch(url);
          break;
      }
    }

    private void OpenInNewWindow(Uri url)
    {
      if (url.Scheme != "belritix")
      {
        return;
      }

      // The view is chosen by the help file's absolute path, resolved against BaseDir, and is then
      // navigated to the full URL, so the inner path is kept.
      var filename = BelriTixUri.Split(url).filename;
      var helpFilePath = IO.PathUtils.MakeAbsolute(filename, m_config.BaseDir);
      m_uiInvoker.Post(() =>
      {
        var newView = m_viewFactory.Get(helpFilePath);
        newView.Navigate(url);
      });
    }

    private readonly Controls.IUiInvoker m_uiInvoker;
    private readonly ILaunchSchemeHandler m_launchHandler;
    private readonly IHelpViewFactory m_viewFactory;
    private readonly Config m_config;
  }
}
