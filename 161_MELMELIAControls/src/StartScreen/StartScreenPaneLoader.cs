/*
 * Loads one start-screen pane in two parts. The browser navigates to a local page while the remote
 * content downloads alongside it, and when the document completes the downloaded text is pushed
 * into the page. Start must run first, because it fixes both addresses and then calls Reload. Each
 * Reload starts a new download and re-attaches the completion handler. That handler detaches only
 * after it has applied readable content.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls.Browser;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.StartScreen
{
    /// <summary>
    /// One loader per lifetime scope; the panel obtains each loader through an Owned factory, one
    /// per browser.
    /// </summary>
    [Lifetime(Lifetime.PerLifetimeScope)]
    class StartScreenPaneLoader : IStartScreenPaneLoader
    {
        private readonly StartScreenWebBrowser m_browser;
        private readonly IAsyncWebClient m_webClient;

        private Uri m_localUri;
        private Uri m_remoteUri;

        /// <summary>
        /// The download started by the latest Reload; the completion handler awaits it, so
        /// downloading overlaps navigation.
        /// </summary>
        private Task<Stream> m_contentStream;

        /// <summary>
        /// Subscriptions go straight to the browser's event, so handlers are attached to the
        /// browser, not to this loader.
        /// </summary>
        public event EventHandler<ValueEventArgs<Uri>> Navigating
        {
            add { m_browser.Navigating += value; }
            remove { m_browser.Navigating -= value; }
        }

        public AuthCodePurpose LicenceType { get; set; }

        public StartScreenPaneLoader(StartScreenWebBrowser browser, IAsyncWebClient webClient)
        {
            m_browser = Guard.AgainstNull(browser, nameof(browser));
            m_webClient = Guard.AgainstNull(webClient, nameof(webClient));
            // Holds -1 until a caller assigns a value; the completion handler copies whatever is
            // held onto the browser.
            LicenceType = (AuthCodePurpose)(-1);

            m_browser.LoadError += Browser_LoadError;
        }

        public void Start(string localUri, string remoteUri)
        {
            m_localUri = new Uri(localUri);

            // A null remote address becomes about:blank, which Reload turns into empty content
            // without any download.
            if (remoteUri == null)
            {
                m_remoteUri = new Uri("about:blank");
            }
            else
            {
                // Ensure that remote URI connects to start screen content
                var builder = new UriBuilder(remoteUri);
                if (builder.Query?.Length > 1)
                {
                    builder.Query = builder.Query.Substring(1) + "&content";
                }
                else
                {
                    builder.Query = "content";
                }
                m_remoteUri = builder.Uri;
            }

            Reload();
        }

        public void Reload()
        {
            if (m_localUri == null || m_remoteUri == null)
            {
                throw new InvalidOperationException("Cannot reload start screen pane until it has been started");
            }

            if (m_browser.IsDisposed)
                return;

            // The about scheme yields an empty in-memory stream, so the handler applies empty
            // content and makes no network call.
            if (m_remoteUri.Scheme == "about")
            {
                m_contentStream = Task.FromResult<Stream>(new MemoryStream());
            }
            else
            {
                m_contentStream = m_webClient.DownloadAsync(m_remoteUri);
            }

            // Reload keeps a single subscription; the handler removes itself only after a
            // readable stream has been applied.
            m_browser.DocumentCompleted -= Browser_DocumentCompleted;
            m_browser.DocumentCompleted += Browser_DocumentCompleted;
            // If the browser is busy or not yet initialised, no navigation happens here, but the
            // handler stays attached, so the content is applied on the next completed document.
            if (!m_browser.IsLoading && m_browser.IsInitialised)
            {
                m_browser.Navigate(m_localUri);
            }
        }

        /// <summary>
        /// Awaits the download, reads it all as text and sets it as the page content. Download I/O
        /// and unsupported-stream errors are logged, and a cancelled download is ignored.
        /// </summary>
        private async void Browser_DocumentCompleted(object sender, EventArgs e)
        {
            try
            {
                using (var contentStream = await m_contentStream)
                {
                    if (contentStream.CanRead && !m_browser.IsDisposed)
                    {
                        m_browser.DocumentCompleted -= Browser_DocumentCompleted;
                        using (var reader = new StreamReader(contentStream))
                        {
                            string content = await reader.ReadToEndAsync();
                            await m_browser.SetContentAsync(content);
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is NotSupportedException)
            {
                OutputSource.Log.WriteLine("Exception downloading start screen content: " + ex.Dump());
            }
            catch (TaskCanceledException)
            {
            }

            // Runs whether or not content was applied, including after a logged or cancelled
            // download.
            m_browser.LicenceType = LicenceType;
        }

        private void Browser_LoadError(object sender, CefSharp.LoadErrorEventArgs e)
        {
            // Aborted loads are ignored; any other load error resets the browser to a blank
            // resource page.
            if (e.ErrorCode != CefSharp.CefErrorCode.Aborted)
            {
                // Reset the browser
                m_browser.Navigate("resources://blank");
            }
        }
    }
}
