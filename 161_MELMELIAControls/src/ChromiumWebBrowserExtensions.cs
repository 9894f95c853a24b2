/*
 * Extension methods that run script on, or read content from, a CefSharp browser and return an
 * empty result instead of throwing when the browser is not ready or has gone away. Script
 * evaluation waits on a thread-pool task bounded by a cancellation timeout, while the text and
 * source reads block the calling thread for up to 500 ms.
 */
using System;
using CefSharp;
using CefSharp.WinForms;
using System.Threading.Tasks;
using System.Threading;

namespace MELMELIA.Controls
{
	public static class ChromiumWebBrowserExtensions
	{
		/// <summary>
		/// Evaluates the <paramref name="script"/> against the browser and
		/// returns either the result from the script or null if it times-out.
		/// </summary>
		/// <param name="browser">Browser</param>
		/// <param name="script">Script</param>
		/// <param name="timeoutMs">Timeout in millisecond</param>
		public static Task<JavascriptResponse> TryEvaluateScriptAsync(
			this ChromiumWebBrowser browser, string script, int timeoutMs = 5000)
		{
			// An uninitialized browser, one without a handle, one disposed or disposing, or one
			// with no parent gets an empty response at once.
			if (browser.IsBrowserInitialized == false ||
				browser.IsHandleCreated == false || browser.IsDisposed ||
				browser.Disposing || browser.Parent == null)
			{
				return Task.FromResult(new JavascriptResponse());
			}

			// The timeout starts counting here, before the script is dispatched; the default is
			// 5000 ms.
			var cts = new CancellationTokenSource(timeoutMs);
			var scriptTask = browser.EvaluateScriptAsync(script);

			var task = Task.Run(() =>
			{
				try
				{
					scriptTask.Wait(cts.Token);
					// A timeout that lands just as the wait returns still yields an empty response
					// rather than the script's result.
					if (!cts.IsCancellationRequested)
					{
						return scriptTask.Result;
					}
					return new JavascriptResponse();
				}
				catch (AggregateException e)
				{
					// Handle rethrows any inner exception other than cancellation or disposal, so
					// those faults surface through the returned task.
					e.Handle(ex => ex is OperationCanceledException || ex is ObjectDisposedException);
					return new JavascriptResponse();
				}
				catch (OperationCanceledException) { return new JavascriptResponse(); }
			});

			return task;
		}

		public static void TryExecuteScript(this ChromiumWebBrowser browser, string script)
		{
			if (browser.IsBrowserInitialized == false ||
				browser.IsHandleCreated == false || browser.IsDisposed ||
				browser.Disposing || browser.Parent == null)
			{
				return;
			}

			browser.ExecuteScriptAsync(script);
		}

		public static string PlainText(this ChromiumWebBrowser m_browser)
		{
			if (!m_browser.IsBrowserInitialized || m_browser.IsLoading || m_browser.IsDisposed)
				return "";

			var task = m_browser.GetTextAsync();
			// Blocks the caller for up to 500 ms and returns an empty string on timeout.
			if (task.Wait(500))
			{
				var text = task.Result;
				// Removes only the final newline: "a\n\n" becomes "a\n".
				if (text.EndsWith("\n"))
					text = text.Substring(0, text.LastIndexOf("\n"));
				return text;
			}
			return "";
		}

		public static string Source(this ChromiumWebBrowser m_browser)
		{
			if (!m_browser.IsBrowserInitialized || m_browser.IsLoading || m_browser.IsDisposed)
				return "";

			var task = m_browser.GetSourceAsync();
			if (task.Wait(500))
				return task.Result;
			return "";
		}

	}
}
