/*
 * Turns an asynchronous ioctl completion into a blocking wait. Handler matches the OnComplete
 * signature: it stores the result and signals an event that Wait blocks on.
 */
using System;

namespace MELMELIA.Hwif.XJLink1
{
    internal class SyncIoctlHandler : IDisposable 
    {
        private readonly ApcResetEvent m_event;
        private ErrorCode m_err;
        private bool m_disposed;

        public ErrorCode Result
        {
            get { return m_err; }
        }

        /// <summary>
        /// The result is stored even after disposal; only the signal is skipped, because by then
        /// the event may have been disposed.
        /// </summary>
        public void Handler(object sender, IoctlRequestEventArgs e)
        {
            m_err = e.Result;
            if (!m_disposed)
                m_event.Set();
        }

        /// <summary>
        /// Returns false if the timeout passes without a signal.
        /// </summary>
        public bool Wait(int timeoutInMs)
        {
            return m_event.WaitOne(timeoutInMs);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    m_disposed = true;
                }
                finally
                {
                    m_event.Dispose();
                }
            }
            else
                m_disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~SyncIoctlHandler()
        {
            Dispose(false);
        }
    }
}
