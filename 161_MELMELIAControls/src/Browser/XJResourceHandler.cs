/*
 * Base class for CefSharp resource handlers whose subclasses only implement ProcessRequestAsync
 * and set response properties. It builds an inner CefSharp ResourceHandler, subclassed privately
 * so that its request processing calls back into the derived class. Each response property and
 * each IResourceHandler method implemented here is forwarded to that inner handler. Every
 * forwarded interface call and the disposal take the same lock, so an interface call cannot run at
 * the same time as the inner handler is being disposed.
 */
using CefSharp;
using System;
using System.Collections.Specialized;
using System.IO;

namespace MELMELIA.Controls.Browser
{
    public abstract class XJResourceHandler : IResourceHandler, IDisposable
    {
        /// <summary>
        /// Routes the inner handler's request processing through a delegate, so the outer class's
        /// abstract method answers each request.
        /// </summary>
        private class ExtendedResourceHandler : ResourceHandler
        {
            public delegate CefReturnValue RequestProcessor(IRequest request, ICallback callback);

            private readonly RequestProcessor m_requestProcessor;

            public ExtendedResourceHandler(RequestProcessor requestProcessor)
                : base("text/html", null)
            {
                m_requestProcessor = requestProcessor;
            }

            public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
            {
                // The CefReturnValue result tells CEF whether to continue, cancel or wait for the
                // callback.
                return m_requestProcessor(request, callback);
            }
        }

        private readonly ResourceHandler m_innerHandler;

        private readonly object m_disposeLock = new object();
        private bool m_isDisposed;

        protected XJResourceHandler() : base()
        {
            // The delegate binds to the derived class's override even though it is created during
            // base construction; it only runs later, when a request is processed.
            m_innerHandler = new ExtendedResourceHandler(ProcessRequestAsync);
        }

        /// <summary>
        /// These property accessors are not locked, unlike the interface methods further down.
        /// </summary>
        public Stream Stream
        {
            get
            {
                return m_innerHandler.Stream;
            }
            set
            {
                m_innerHandler.Stream = value;
            }
        }

        public string MimeType
        {
            get
            {
                return m_innerHandler.MimeType;
            }
            set
            {
                m_innerHandler.MimeType = value;
            }
        }

        public string Charset
        {
            get
            {
                return m_innerHandler.Charset;
            }
            set
            {
                m_innerHandler.Charset = value;
            }
        }

        public int StatusCode
        {
            get
            {
                return m_innerHandler.StatusCode;
            }
            set
            {
                m_innerHandler.StatusCode = value;
            }
        }

        public string StatusText
        {
            get
            {
                return m_innerHandler.StatusText;
            }
            set
            {
                m_innerHandler.StatusText = value;
            }
        }

        public long? ResponseLength
        {
            get
            {
                return m_innerHandler.ResponseLength;
            }
            set
            {
                m_innerHandler.ResponseLength = value;
            }
        }

        public bool AutoDisposeStream
        {
            get
            {
                return m_innerHandler.AutoDisposeStream;
            }
            set
            {
                m_innerHandler.AutoDisposeStream = value;
            }
        }

        public CefErrorCode? ErrorCode
        {
            get
            {
                return m_innerHandler.ErrorCode;
            }
            set
            {
                m_innerHandler.ErrorCode = value;
            }
        }

        public NameValueCollection Headers
        {
            get
            {
                return m_innerHandler.Headers;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call with disposing true disposes the inner handler; a call with
            // disposing false just marks the object as disposed.
            if (!m_isDisposed && disposing)
                lock (m_disposeLock)
                    m_innerHandler.Dispose();
            m_isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        // IResourceHandler implementations

        void IResourceHandler.Cancel()
        {
            lock (m_disposeLock)
                ((IResourceHandler)m_innerHandler).Cancel();
        }

        void IResourceHandler.GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl)
        {
            lock (m_disposeLock)
                ((IResourceHandler)m_innerHandler).GetResponseHeaders(response, out responseLength, out redirectUrl);
        }

        bool IResourceHandler.Open(IRequest request, out bool handleRequest, ICallback callback)
        {
            lock (m_disposeLock)
                return ((IResourceHandler)m_innerHandler).Open(request, out handleRequest, callback);
        }

        /// <summary>
        /// Obsolete interface members are still forwarded, because an explicit implementation has
        /// to supply every member of the interface.
        /// </summary>
        [Obsolete]
        bool IResourceHandler.ProcessRequest(IRequest request, ICallback callback)
        {
            lock (m_disposeLock)
                return ((IResourceHandler)m_innerHandler).ProcessRequest(request, callback);
        }

        bool IResourceHandler.Read(Stream dataOut, out int bytesRead, CefSharp.Callback.IResourceReadCallback callback)
        {
            lock (m_disposeLock)
                return ((IResourceHandler)m_innerHandler).Read(dataOut, out bytesRead, callback);
        }

        [Obsolete]
        bool IResourceHandler.ReadResponse(Stream dataOut, out int bytesRead, ICallback callback)
        {
            lock (m_disposeLock)
                return ((IResourceHandler)m_innerHandler).ReadResponse(dataOut, out bytesRead, callback);
        }

        bool IResourceHandler.Skip(long bytesToSkip, out long bytesSkipped, CefSharp.Callback.IResourceSkipCallback callback)
        {
            lock (m_disposeLock)
                return ((IResourceHandler)m_innerHandler).Skip(bytesToSkip, out bytesSkipped, callback);
        }

        // overrides
        public abstract CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback);
    }
}
