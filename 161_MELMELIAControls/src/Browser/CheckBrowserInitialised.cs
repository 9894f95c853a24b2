using System;
using CefSharp.WinForms;
using JetBrains.Annotations;

namespace MELMELIA.Controls.Browser
{
    /// <summary>Waits until the browser has been created, since one still starting up cannot be disposed safely.</summary>
    internal class CheckBrowserInitialised : CheckStateForDisposal
    {
        private readonly ChromiumWebBrowser m_browser;

        public CheckBrowserInitialised([NotNull] ChromiumWebBrowser browser, TimeSpan? timeout = null)
            : base(timeout)
        {
            m_browser = browser;
            m_browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;
        }

        protected override bool CanDispose => m_browser.IsBrowserInitialized;

        protected override string Description => "initialise";

        protected override event EventHandler StateChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_isDisposed)
            {
                m_browser.IsBrowserInitializedChanged -= Browser_IsBrowserInitializedChanged;
            }

            base.Dispose(disposing);
        }

        private void Browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
            StateChanged?.Invoke(sender, e);
        }
    }
}
