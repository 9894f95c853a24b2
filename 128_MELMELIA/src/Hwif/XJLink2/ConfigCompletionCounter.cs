/*
 * Counts configuration operations in progress and lets a caller block until the count falls to
 * zero. When a wait runs out, it flags a timeout on the hardware handle and throws.
 */
using System;
using System.Threading;

namespace MELMELIA.Hwif.XJLink2
{
    internal class ConfigCompletionCounter : IDisposable
    {
        private XJLink2Handle m_hwif;
        private int m_counter;
        private readonly AbortableEvent m_event;
        private bool m_disposed;

        public void Start()
        {
            Interlocked.Increment(ref m_counter);
        }

        /// <summary>
        /// Returns at once if m_counter is 0 or less, and Start alone never lowers the count. Each
        /// signal restarts the timeout, so the timeout bounds the gap between signals, not the
        /// whole wait. With a timeout of 1000 and a signal every 900 while the count stays above 0,
        /// the wait never times out.
        /// </summary>
        public void Wait(int timeout)
        {
            if (m_counter > 0)
            {
                while (m_event.WaitOne(timeout))
                {
                    lock (this)
                        if (m_counter <= 0)
                            return;
                }
                // The handle is optional; without one the exception is still thrown.
                if (m_hwif != null)
                    m_hwif.TimeOutOccurred = true;
                throw new HardwareTimeoutException("Timeout while configuring the XJLink");
            }
        }

        public void SetHardwareHandle(XJLink2Handle hwif)
        {
            m_hwif = hwif;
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
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
