namespace MELMELIA.Controls.Browser
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using CefSharp;
    using CefSharp.WinForms;

    /// <summary>
    /// Wrappers that run page scripts only when the browser can take them and turn timeouts and
    /// disposal into an empty response instead of an exception.
    /// </summary>
    public static class ChromiumWebBrowserExtensions
    {
        public static Task<JavascriptResponse> TryEvaluateScriptAsync(this ChromiumWebBrowser browser, string script, TimeSpan? timeout = null)
        {
            if (!browser.CanRunJavascript())
            {
                return Task.FromResult(new JavascriptResponse());
            }

            // The timeout starts here, before the script is queued, and defaults to five seconds
            // when none is given.
            CancellationTokenSource cts = new CancellationTokenSource(timeout ?? TimeSpan.FromSeconds(5));
            Task<JavascriptResponse> scriptTask = browser.EvaluateScriptAsync(script);

            // Waiting happens on a pool thread so the caller's thread is never blocked by the
            // script.
            return Task.Run(() =>
                {
                    try
                    {
                        scriptTask.Wait(cts.Token);
                        // Wait(token) throws when the token fires, so this branch only covers
                        // cancellation that lands right as the script completes.
                        if (cts.IsCancellationRequested)
                        {
                            return new JavascriptResponse();
                        }

                        JavascriptResponse response = scriptTask.Result;
                        // The callbacks are disposed here, so callers must not rely on them
                        // afterwards.
                        response.DisposeCallbacks();
                        return response;
                    }
                    catch (AggregateException aggrEx)
                    {
                        // Handle rethrows any inner exception other than cancellation or disposal,
                        // so script failures of other kinds still reach the caller.
                        aggrEx.Handle((e) => e is OperationCanceledException || e is ObjectDisposedException);
                        return new JavascriptResponse();
                    }
                    catch (OperationCanceledException)
                    {
                        return new JavascriptResponse();
                    }
                });
        }

        public static async Task<JavascriptResponse> TryEvaluateScriptAsPromiseAsync(this ChromiumWebBrowser browser, string script, TimeSpan? timeout = null)
        {
            if (!browser.CanRunJavascript())
            {
                return new JavascriptResponse();
            }

            try
            {
                // The timeout is passed through unchanged; a null here does not get the
                // five-second default of the method above.
                JavascriptResponse response = await browser.EvaluateScriptAsPromiseAsync(script, timeout);
                return response;
            }
            catch (AggregateException aggrEx)
            {
                aggrEx.Handle((e) => e is OperationCanceledException || e is ObjectDisposedException);
                return new JavascriptResponse();
            }
            catch (OperationCanceledException)
            {
                return new JavascriptResponse();
            }
            catch (ObjectDisposedException)
            {
                return new JavascriptResponse();
            }
        }

        /// <summary>
        /// Fire and forget: nothing is returned, and the script is dropped silently when the
        /// browser cannot run it.
        /// </summary>
        public static void TryExecuteScript(this ChromiumWebBrowser browser, string script)
        {
            if (browser.CanRunJavascript())
            {
                browser.ExecuteScriptAsync(script);
            }
        }

        public static bool CanRunJavascript(this ChromiumWebBrowser browser)
        {
            // A browser that is detached from its parent, being disposed or not yet created counts
            // as unable to run scripts.
            return browser.IsBrowserInitialized && browser.IsHandleCreated && browser.CanExecuteJavascriptInMainFrame && !browser.IsDisposed && !browser.Disposing && browser.Parent != null;
        }

        /// <summary>
        /// This method returns a plain text content of the browser or an empty <see cref="string"/> when it is not able to retrieve it.
        /// If the browser is still loading, it will not be able to return its content and this method will return an empty <see cref="string"/>.
        /// </summary>
        /// <returns>Plain text content of the browser or an empty <see cref="string"/></returns>
        public static string GetPlainText(this ChromiumWebBrowser browser)
        {
            if (browser.IsBrowserInitialized && !browser.IsLoading && !browser.IsDisposed)
            {
                Task<string> textTask = browser.GetTextAsync();
                // Blocks the calling thread for at most half a second; a slower reply is treated
                // as no text.
                if (textTask.Wait(500))
                {
                    string browserText = textTask.Result;
                    // Only the last newline is cut, so "a\n\n" becomes "a\n".
                    if (browserText.EndsWith("\n"))
                    {
                        browserText = browserText.Substring(0, browserText.LastIndexOf("\n"));
                    }

                    return browserText;
                }
            }

            return "";
        }

        /// <summary>
        /// This method returns a source code of the browser or an empty <see cref="string"/> when it cannot retrieve it.
        /// If the browser is still loading, it will not be able to return source code and this method will return an empty <see cref="string"/>.
        /// </summary>
        public static string GetSource(this ChromiumWebBrowser browser)
        {
            if (browser.IsBrowserInitialized && !browser.IsLoading && !browser.IsDisposed)
            {
                Task<string> sourceTask = browser.GetSourceAsync();
                // Same half-second limit as for plain text; a slow reply yields an empty string.
                if (sourceTask.Wait(500))
                {
                    return sourceTask.Result;
                }
            }

            return "";
        }
    }
}
