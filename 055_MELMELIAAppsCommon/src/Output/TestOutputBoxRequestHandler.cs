/*
 * Decides which navigations the test output browser may perform. Returning true from
 * OnBeforeBrowse cancels the navigation, and returning false lets it go ahead. Explicit loads and
 * clicked links to the resources scheme go ahead. Other clicked links are passed to the circuit
 * view and then cancelled, and all other navigations are blocked.
 */
using System;
using CefSharp;

using MELMELIA.AppsCommon.CircuitView;
using MELMELIA.Controls.Browser;

namespace MELMELIA.AppsCommon.Output
{
    /// <summary>
    /// Handles navigation requests made from the test output browser.
    /// </summary>
    internal class TestOutputBoxRequestHandler : RequestHandlerBase
    {
        /// <summary>
        /// Raised before CircuitView handles the link, for each clicked URL that IsCircuitUrl
        /// recognises.
        /// </summary>
        public event EventHandler CircuitHyperlinkClicked;
        public event EventHandler<CircuitElementErrorEventArgs> CircuitElementError;

        /// <summary>
        /// May be null. In that case clicked links only raise CircuitHyperlinkClicked.
        /// </summary>
        public ICircuitViewManager CircuitView { get; set; }

        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            // Throws UriFormatException if the URL is relative or malformed.
            var uri = new Uri(request.Url);

            //Back/forward navigation is never allowed
            if ((request.TransitionType & TransitionType.ForwardBack) != 0)
            {
                return true;
            }

            // SourceMask removes the qualifier bits and leaves only the core transition type.
            var transition = request.TransitionType & TransitionType.SourceMask;
            switch (transition)
            {
                case TransitionType.LinkClicked:
                    if (uri.Scheme == "resources")
                    {
                        return false;
                    }

                    if (CircuitViewManager.IsCircuitUrl(uri))
                    {
                        CircuitHyperlinkClicked?.Invoke(this, EventArgs.Empty);
                    }

                    if (CircuitView != null)
                    {
                        // Only the error part of the returned tuple is used here.
                        var error = CircuitView.HandleUrl(uri).Item2;
                        if (error != null)
                        {
                            CircuitElementError?.Invoke(this, new CircuitElementErrorEventArgs(error, CircuitView.ProjectPath));
                        }
                    }
                    // The navigation is cancelled even after the link is handled, so the browser
                    // stays on the output page.
                    return true;

                case TransitionType.Explicit:
                    return false;

                default:
                    return true;
            }
        }
    }
}
