using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using MELMELIA.Threading;

namespace MELMELIA.Controls.Browser
{
    /// <summary>
    /// User control hosting one Chromium browser. The browser is made by
    /// <see cref="InitialiseBrowser"/> (when the control is constructed, or again through
    /// <see cref="ReinitialiseBrowser"/>); calls into it go through the RunSafe helpers, which do
    /// nothing once the control is disposed.
    /// </summary>
    public class ChromiumWebBrowserControl : UserControl
    {
        protected readonly RequestHandlerBase m_requestHandler;
        protected readonly SynchronizationContext m_syncContext;
        protected ChromiumWebBrowser m_browser;
        protected bool m_isDisposed;

        private readonly bool m_jsErrorsSuppressed;
        private readonly bool m_focusRequired;
        private readonly ChromiumRouterHandler m_routers = new ChromiumRouterHandler();

        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public ChromiumWebBrowserControl()
            : this(null)
        {
        }

        public ChromiumWebBrowserControl(RequestHandlerBase requestHandler = null, string address = null, bool jsErrorsSuppressed = true, bool focusRequired = true)
        {
            m_requestHandler = requestHandler;
            m_jsErrorsSuppressed = jsErrorsSuppressed;
            m_focusRequired = focusRequired;
            m_syncContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            InitialiseBrowser(address);
        }

        /// <summary>The page's zoom level (0 is 100%); a new browser starts at the level last set.</summary>
        public double ZoomLevel { get; set; }

        /// <summary>The page's HTML as the browser has it; empty once the control is disposed.</summary>
        public Task<string> GetHtmlSourceAsync()
        {
            return RunSafeBrowserFuncAsync(string.Empty, () => m_browser.GetSourceAsync(), requireInitialised: false);
        }

        public void SelectAll()
        {
            RunSafeBrowserAction(() => m_browser.SelectAll());
        }

        /// <summary>Opens the system's print dialog for the page.</summary>
        public void ShowPrintDialog()
        {
            RunSafeBrowserAction(() => m_browser.Print());
        }

        /// <summary>Set by derived controls once their page is ready for scripts.</summary>
        public bool IsInitialised { get; protected set; }

        /// <summary>The menu shown when the page asks for a context menu.</summary>
        public ContextMenuStrip DefaultContextMenu { get; set; }

        public bool IsLoading => m_browser != null && m_browser.IsLoading;

        public string Address => m_browser?.Address;

        /// <summary>Quotes text for use inside a double-quoted JavaScript string.</summary>
        public static string EscapeForJavascript(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            return text.Replace("\\", "\\\\")
                       .Replace("\"", "\\\"")
                       .Replace("'", "\\'")
                       .Replace("\r", "\\r")
                       .Replace("\n", "\\n")
                       .Replace("\t", "\\t");
        }

        public void Navigate(string url)
        {
            RunSafeBrowserAction(() => m_browser.Load(url));
        }

        protected virtual void InitialiseBrowser(string address)
        {
            m_browser = new ChromiumWebBrowser(address)
            {
                Dock = DockStyle.Fill,
                RequestHandler = m_requestHandler,
            };
            m_browser.LoadError += (s, e) =>
            {
                // Suppressed errors are the ones scripts raise while a page is torn down.
                if (!m_jsErrorsSuppressed || e.ErrorCode != CefErrorCode.Aborted)
                {
                    LoadError?.Invoke(this, e);
                }
            };
            m_browser.LoadingStateChanged += (s, e) => LoadingStateChanged?.Invoke(this, e);
            m_browser.IsBrowserInitializedChanged += (s, e) =>
            {
                if (m_browser.IsBrowserInitialized && m_focusRequired && !m_isDisposed)
                {
                    m_syncContext.Post(() => m_browser.Focus());
                }
            };
            Controls.Add(m_browser);
        }

        /// <summary>Throws the browser away and makes a new one at the same address.</summary>
        protected virtual void ReinitialiseBrowser()
        {
            string address = m_browser?.Address;
            if (m_browser != null)
            {
                Controls.Remove(m_browser);
                m_browser.Dispose();
            }
            IsInitialised = false;
            InitialiseBrowser(address);
        }

        protected void RunSafeBrowserAction(Action action)
        {
            if (m_isDisposed || m_browser == null || m_browser.IsDisposed)
            {
                return;
            }

            try
            {
                action();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected T RunSafeBrowserFunc<T>(T defaultValue, Func<T> func)
        {
            if (m_isDisposed || m_browser == null || m_browser.IsDisposed)
            {
                return defaultValue;
            }

            try
            {
                return func();
            }
            catch (ObjectDisposedException)
            {
                return defaultValue;
            }
        }

        protected async Task RunSafeBrowserActionAsync(Func<Task> action)
        {
            if (m_isDisposed || m_browser == null || m_browser.IsDisposed)
            {
                return;
            }

            try
            {
                await action();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected async Task<T> RunSafeBrowserFuncAsync<T>(T defaultValue, Func<Task<T>> func, bool requireInitialised = true)
        {
            if (m_isDisposed || m_browser == null || m_browser.IsDisposed || (requireInitialised && !IsInitialised))
            {
                return defaultValue;
            }

            try
            {
                return await func();
            }
            catch (ObjectDisposedException)
            {
                return defaultValue;
            }
        }

        /// <summary>Runs a script and returns its result, or <paramref name="defaultValue"/> when it fails or gives another type.</summary>
        protected async Task<T> GetResultOrDefaultAsync<T>(string script, T defaultValue)
        {
            JavascriptResponse response = await m_browser.TryEvaluateScriptAsync(script);
            return response.Success && response.Result is T result ? result : defaultValue;
        }

        protected Task CallJavascriptFuncAsync(string script)
        {
            return m_browser.TryEvaluateScriptAsync(script);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            m_routers.Install(Handle);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            m_routers.Uninstall();
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_isDisposed)
            {
                m_isDisposed = true;
                m_routers.Uninstall();
                m_browser?.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Base of the request handlers of the MELMELIA browser controls: pages that ask for a new
    /// window get the system browser instead.
    /// </summary>
    public class RequestHandlerBase : CefSharp.Handler.RequestHandler
    {
        protected override bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            if (userGesture && Uri.TryCreate(targetUrl, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(uri.AbsoluteUri);
                return true;
            }
            return false;
        }
    }
}

namespace MELMELIA.Controls.Find
{
    /// <summary>Which way a find-in-page searches from the current match.</summary>
    public enum FindDirection
    {
        Next,
        Previous,
    }
}
