/*
 * Pairs an IoctlRequest with its queue Index and an unmanaged OverlappedWrapper pointer. Dispose
 * and the finalizer both lead to Cleanup, and Dispose suppresses finalization so the finalizer
 * does not reach Cleanup a second time.
 */
using System;

namespace MELMELIA.Hwif.XJLink1
{
    internal partial class QueuedIoctl : IDisposable
    {
        private IoctlRequest m_request;
        private uint m_index;
        private unsafe OverlappedWrapper* m_ol;

        public IoctlRequest Request
        {
            get { return m_request; }
            set { m_request = value; }
        }

        public uint Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        protected virtual void Dispose(bool disposing)
        {
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~QueuedIoctl()
        {
            Dispose(false);
        }
    }
}
