/*
 * Wraps CefSharp script calls so they are skipped while the browser is uninitialized, has no
 * window handle, is disposed or being disposed, or is detached from a parent control.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.WinForms;

namespace MELMELIA.AppsCommon.Output {
	public static class ChromiumWebBrowserExtensions {
		public static Task<JavascriptResponse> TryEvaluateScriptAsync(this ChromiumWebBrowser browser, string script) {
			if (!browser.IsBrowserInitialized || !browser.IsHandleCreated || browser.IsDisposed || browser.Disposing || browser.Parent == null) {
				// Callers get an already completed task holding a default JavascriptResponse
				// instead of an exception.
				return Task.FromResult(new JavascriptResponse());
			}
			return browser.EvaluateScriptAsync(script);
		}

		public static void TryExecuteScriptAsync(this ChromiumWebBrowser browser, string script) {
			if (!browser.IsBrowserInitialized || !browser.IsHandleCreated || browser.IsDisposed || browser.Disposing || browser.Parent == null) {
				return;
			}
			browser.ExecuteScriptAsync(script);
		}
	}
}
