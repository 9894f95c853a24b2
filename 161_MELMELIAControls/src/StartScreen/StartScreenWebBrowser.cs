using System;
using System.Threading.Tasks;
using CefSharp;
using MELMELIA.Common;
using MELMELIA.Controls.Browser;
using MELMELIA.Hwif;
using MELMELIA.Threading;

namespace MELMELIA.Controls.StartScreen
{
    /// <summary>
    /// One pane of the start screen. It shows a local page; the links the user follows from it are
    /// handed to the application through <see cref="Navigating"/> instead of being opened in the
    /// pane, and downloaded content is put into the page's body.
    /// </summary>
    public class StartScreenWebBrowser : XJChromiumWebBrowser
    {
        private AuthCodePurpose m_licenceType;

        public StartScreenWebBrowser(string localPage)
            : this(new LinkHandler(), localPage)
        {
        }

        private StartScreenWebBrowser(LinkHandler handler, string localPage)
            : base(handler, localPage)
        {
            handler.Followed += uri => Navigating?.Invoke(this, new ValueEventArgs<Uri>(uri));
        }

        /// <summary>A link of the page was followed.</summary>
        public event EventHandler<ValueEventArgs<Uri>> Navigating;

        /// <summary>Raised on the UI thread each time the page has finished loading.</summary>
        public event EventHandler DocumentCompleted;

        /// <summary>The licence type of the application, handed to the page's scripts.</summary>
        public AuthCodePurpose LicenceType
        {
            get => m_licenceType;
            set
            {
                m_licenceType = value;
                RunSafeBrowserAction(() => CallJavascriptFuncAsync($"window.licenceType = {(int)value};"));
            }
        }

        /// <summary>Replaces the body of the shown page with the given HTML.</summary>
        public Task SetContentAsync(string content)
        {
            return RunSafeBrowserActionAsync(() =>
                CallJavascriptFuncAsync($"document.body.innerHTML = \"{EscapeForJavascript(content)}\";"));
        }

        public async Task WaitForBrowserInitialisationAsync()
        {
            using (var check = new CheckBrowserInitialised(m_browser))
            {
                await check.WaitAsync();
            }
        }

        public Task WaitForIdleAsync()
        {
            return new CheckBrowserStateForDisposal(m_browser).WaitAsync();
        }

        protected override void InitialiseBrowser(string address)
        {
            base.InitialiseBrowser(address);
            m_browser.LoadingStateChanged += (s, e) =>
            {
                if (!e.IsLoading)
                {
                    m_syncContext.Post(() =>
                    {
                        if (!m_isDisposed)
                            DocumentCompleted?.Invoke(this, EventArgs.Empty);
                    });
                }
            };
        }

        /// <summary>Stops the pane from following links the user clicks and reports them instead.</summary>
        private sealed class LinkHandler : RequestHandlerBase
        {
            public event Action<Uri> Followed;

            protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
            {
                if (userGesture && Uri.TryCreate(request.Url, UriKind.Absolute, out Uri uri))
                {
                    Followed?.Invoke(uri);
                    return true;
                }
                return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
            }
        }
    }
}
