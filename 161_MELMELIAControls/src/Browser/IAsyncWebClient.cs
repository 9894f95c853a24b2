/*
 * Asynchronous HTTP client with shared cookies, a timeout, a busy flag and cancellation, offering
 * file download with progress, stream download and posting of form values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace MELMELIA.Controls.Browser
{
    public interface IAsyncWebClient : IDisposable
    {
        CookieContainer Cookies { get; set; }
        TimeSpan Timeout { get; set; }
        bool IsBusy { get; }

        void Cancel();
        Task<HttpResponseMessage> DownloadFileAsync(Uri address, string filename, IProgress<int> progress);
        Task<Stream> DownloadAsync(Uri address);
        Task<HttpResponseMessage> UploadValuesAsync(Uri address, Dictionary<string, string> data);
    }
}
