// Stand-in for CefSharp: the base request handler and the stream-serving resource handler.
using System;
using System.Collections.Specialized;
using System.IO;

namespace CefSharp.Handler
{
    /// <summary>Allows every navigation unless a subclass says otherwise.</summary>
    public class RequestHandler : IRequestHandler
    {
        protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect) => false;

        protected virtual bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture) => false;

        bool IRequestHandler.OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
            => OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
    }
}

namespace CefSharp
{
    /// <summary>Serves Stream with the given mime type, status and headers.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public ResourceHandler(string mimeType, Stream stream)
        {
            MimeType = mimeType;
            Stream = stream;
        }

        public Stream Stream { get; set; }
        public string MimeType { get; set; }
        public string Charset { get; set; }
        public int StatusCode { get; set; } = 200;
        public string StatusText { get; set; } = "OK";
        public long? ResponseLength { get; set; }
        public bool AutoDisposeStream { get; set; }
        public CefErrorCode? ErrorCode { get; set; }
        public NameValueCollection Headers { get; } = new NameValueCollection();

        /// <summary>The stream set at construction is the response.</summary>
        public virtual CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback) => CefReturnValue.Continue;

        bool IResourceHandler.Open(IRequest request, out bool handleRequest, ICallback callback)
        {
            var result = ProcessRequestAsync(request, callback);
            handleRequest = result == CefReturnValue.Continue;
            return result != CefReturnValue.Cancel;
        }

        bool IResourceHandler.ProcessRequest(IRequest request, ICallback callback)
            => ProcessRequestAsync(request, callback) != CefReturnValue.Cancel;

        void IResourceHandler.GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl)
        {
            response.MimeType = MimeType;
            response.Charset = Charset;
            response.StatusCode = StatusCode;
            response.StatusText = StatusText;
            responseLength = ResponseLength ?? (Stream != null && Stream.CanSeek ? Stream.Length : -1);
            redirectUrl = Headers["Location"];
        }

        bool IResourceHandler.Skip(long bytesToSkip, out long bytesSkipped, Callback.IResourceSkipCallback callback)
        {
            bytesSkipped = 0;
            if (Stream == null || !Stream.CanSeek)
                return false;
            bytesSkipped = Math.Min(bytesToSkip, Stream.Length - Stream.Position);
            Stream.Position += bytesSkipped;
            return bytesSkipped > 0;
        }

        bool IResourceHandler.Read(Stream dataOut, out int bytesRead, Callback.IResourceReadCallback callback)
            => Read(dataOut, out bytesRead);

        bool IResourceHandler.ReadResponse(Stream dataOut, out int bytesRead, ICallback callback)
            => Read(dataOut, out bytesRead);

        private bool Read(Stream dataOut, out int bytesRead)
        {
            bytesRead = 0;
            if (Stream == null)
                return false;
            var buffer = new byte[dataOut.Length - dataOut.Position];
            bytesRead = Stream.Read(buffer, 0, buffer.Length);
            dataOut.Write(buffer, 0, bytesRead);
            return bytesRead > 0;
        }

        void IResourceHandler.Cancel()
        {
        }

        public void Dispose()
        {
            if (AutoDisposeStream)
                Stream?.Dispose();
        }
    }
}
