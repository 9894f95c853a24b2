using System;
using System.Threading;

namespace MELMELIA.Hwif
{
    /// <summary>A scan request: its data set, how it completed, and what to do on completion.</summary>
    internal abstract class AsyncRequest : IDisposable
    {
        public DataSet Dataset { get; set; }
        public ErrorCode Status { get; set; } = ErrorCode.Pending;

        /// <summary>True to check the chain (magic byte) with the data read back.</summary>
        public bool CheckChain { get; set; }

        /// <summary>True if the request must complete after those submitted before it.</summary>
        public virtual bool RequiresInOrderCompletion => false;

        protected abstract void OnComplete();

        /// <summary>Records the result and runs the completion.</summary>
        public void Complete(ErrorCode status)
        {
            Status = status;
            OnComplete();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dataset?.Dispose();
                Dataset = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    /// <summary>An event a waiter can be released from by an abort as well as by a set.</summary>
    internal sealed class AbortableEvent : IDisposable
    {
        private readonly ManualResetEvent m_event = new ManualResetEvent(false);
        private volatile bool m_aborted;

        public void Set() => m_event.Set();

        public void Abort()
        {
            m_aborted = true;
            m_event.Set();
        }

        /// <summary>True when set, false on timeout; an abort throws.</summary>
        public bool WaitOne(int millisecondsTimeout)
        {
            bool signalled = m_event.WaitOne(millisecondsTimeout);
            if (m_aborted)
                throw new HardwareException("Operation aborted");
            return signalled;
        }

        public void Dispose() => m_event.Dispose();
    }
}
