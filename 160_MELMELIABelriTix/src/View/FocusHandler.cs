/*
 * Relays CEF's got-focus notification as a plain GotFocus event, allows focus changes rather than
 * cancelling them, and ignores focus leaving the browser.
 */
using CefSharp;
using System;

namespace MELMELIA.BelriTix.View
{
    class FocusHandler : IFocusHandler
    {
        public event EventHandler GotFocus;

        public void OnGotFocus(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            GotFocus?.Invoke(this, EventArgs.Empty);
        }

        public bool OnSetFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, CefFocusSource source)
        {
            return false;
        }

        public void OnTakeFocus(IWebBrowser chromiumWebBrowser, IBrowser browser, bool next)
        {
        }
    }
}
