/*
 * Extends the base Chromium control so that load-error and loading-state subscriptions go straight
 * to its inner browser, and marks the control initialised once that browser reports it. Navigation
 * is deferred while a page is still loading. Navigate records the requested address, then either
 * waits for the current load to become reloadable and navigates again, or posts the load to the
 * synchronisation context. A posted load is skipped if the control has been disposed in the
 * meantime.
 */
using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using MELMELIA.Threading;

namespace MELMELIA.Controls.Browser
{
    public class XJChromiumWebBrowser : ChromiumWebBrowserControl
    {
        private string m_currentAddress;

        /// <summary>
        /// Subscriptions made while m_browser is null are dropped without notice, so handlers have
        /// to be attached after the browser exists.
        /// </summary>
        public new event EventHandler<LoadErrorEventArgs> LoadError
        {
            add
            {
                if (m_browser != null)
                    m_browser.LoadError += value;
            }

            remove
            {
                if (m_browser != null)
                    m_browser.LoadError -= value;
            }
        }

        public new event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged
        {
            add
            {
                if (m_browser != null)
                    m_browser.LoadingStateChanged += value;
            }

            remove
            {
                if (m_browser != null)
                    m_browser.LoadingStateChanged -= value;
            }
        }

        public XJChromiumWebBrowser() : this(null)
        {
        }

        public XJChromiumWebBrowser(RequestHandlerBase requestHandler = null, string address = null, bool jsErrorsSuppressed = true, bool focusRequired = true) : base(requestHandler, address, jsErrorsSuppressed, focusRequired)
        {
        }

        protected override void InitialiseBrowser(string address)
        {
            base.InitialiseBrowser(address);
            m_browser.IsBrowserInitializedChanged += m_browser_IsBrowserInitializedChanged;
            m_currentAddress = address;
        }

        protected virtual void m_browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
            if (m_browser.IsBrowserInitialized)
            {
                IsInitialised = true;
            }
        }

        public new void Navigate(string urlString)
        {
            RunSafeBrowserAction(() =>
            {
                m_currentAddress = urlString;
                if (m_browser.IsLoading)
                {
                    // Declared as null first so the delegate can refer to itself and unsubscribe.
                    EventHandler<LoadingStateChangedEventArgs> handler = null;
                    handler = delegate (object s, LoadingStateChangedEventArgs e)
                    {
                        // Loading-state changes that cannot reload yet are ignored. The first one
                        // that can calls Navigate again, which posts the load once loading has
                        // finished, and then removes this handler.
                        if (e.CanReload)
                        {
                            Navigate(urlString);
                            m_browser.LoadingStateChanged -= handler;
                        }
                    };
                    m_browser.LoadingStateChanged += handler;
                }
                else
                    m_syncContext.Post(() =>
                    {
                        // The posted action runs later, so disposal may have happened in between.
                        if (!m_isDisposed)
                            m_browser.Load(urlString);
                    });
            });
        }

        public void Navigate(Uri url)
        {
            Navigate(url.AbsoluteUri);
        }
    }
}
