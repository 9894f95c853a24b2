/*
 * Downloads a URL to a local file with HttpClient, using the proxy that ClientUtils returns for
 * that URL. It sends the request, checks the status, and copies the response stream into a newly
 * created or truncated file; any failure propagates as an exception. Awaits continue on the given
 * scheduler or, when there is none, without context capture.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces.Tasks;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.Search.Common.AFS
{
    internal static class WebUtils
    {
        private const int DefaultBufferSize = 4096;

        public static Task DownloadAsync(string requestUri, string filename, TaskScheduler scheduler)
        {
            // Checked here so that the exception names requestUri rather than the Uri
            // constructor's own parameter.
            if (requestUri == null)
                throw new ArgumentNullException("requestUri");

            // A malformed string makes new Uri throw UriFormatException before any request is
            // sent.
            return DownloadAsync(new Uri(requestUri), filename, scheduler);
        }

        public static async Task DownloadAsync(Uri requestUri, string filename, TaskScheduler scheduler)
        {
            if (filename == null)
                throw new ArgumentNullException("filename");

            // A new handler and client are made per call; the client disposes the handler along
            // with itself at the end of the using block.
            var handler = new HttpClientHandler { Proxy = ClientUtils.GetClienWebProxy(requestUri) };
            using (var httpClient = new HttpClient(handler))
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, requestUri))
                {
                    // With the default completion option, SendAsync reads the whole body into
                    // memory before returning, so the stream below reads from that buffer.
                    var task = httpClient.SendAsync(request);
                    // The status code is checked before the body is written to the file.
                    var httpResponseMessage = scheduler == null ? await task.ConfigureAwait(false) : await task.ConfigureScheduler(scheduler);
                    httpResponseMessage.EnsureSuccessStatusCode();
                    var contentTask = httpResponseMessage.Content.ReadAsStreamAsync();
                    using (Stream contentStream = scheduler == null ? await contentTask.ConfigureAwait(false) : await contentTask.ConfigureScheduler(scheduler))
                    using (var stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None, DefaultBufferSize, true))
                    {
                       
                        if (scheduler != null)
                            await contentStream.CopyToAsync(stream).ConfigureScheduler(scheduler);
                        else
                            await contentStream.CopyToAsync(stream).ConfigureAwait(false);
                    }
                }
            }
        }
    }
}
