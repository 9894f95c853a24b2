/*
 * Waits for a ChromiumWebBrowser to stop loading before disposal. It relays each
 * LoadingStateChanged event as the base class's StateChanged signal, and CanDispose is true once
 * IsLoading is false.
 */
using System;
using CefSharp;
using CefSharp.WinForms;
using JetBrains.Annotations;

namespace MELMELIA.Controls.Browser
{
    internal class CheckBrowserNotLoading : CheckStateForDisposal
    {
        private readonly ChromiumWebBrowser m_browser;

        public CheckBrowserNotLoading([NotNull] ChromiumWebBrowser browser, TimeSpan? timeout = null)
            : base(timeout)
        {
            m_browser = browser;
            m_browser.LoadingStateChanged += Browser_LoadingStateChanged;

            // Stop is only called on an initialised browser, which ends any load in progress so
            // the wait can finish.
            if (m_browser.IsBrowserInitialized)
            {
                m_browser.Stop();
            }
        }

        protected override bool CanDispose => !m_browser.IsLoading;

        protected override string Description => "finish loading";

        protected override event EventHandler StateChanged;

        protected override void Dispose(bool disposing)
        {
            // The m_isDisposed check runs before base.Dispose sets it, so the handler is detached
            // once, and only on explicit disposal.
            if (disposing && !m_isDisposed)
            {
                m_browser.LoadingStateChanged -= Browser_LoadingStateChanged;
            }

            base.Dispose(disposing);
        }

        private void Browser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            StateChanged?.Invoke(sender, e);
        }
    }
}
