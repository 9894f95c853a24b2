/*
 * Holds one AsyncRequestEvent and disposes it when this wrapper is disposed. get and
 * MemberSelection both return that same reference, so callers must not use it after Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr
{
    internal class GC_Event_Handle : IDisposable
    {
        private MELMELIA.Hwif.AsyncRequestEvent m_handle;

        public GC_Event_Handle(MELMELIA.Hwif.AsyncRequestEvent _ptr)
        {
            m_handle = _ptr;
        }

        public MELMELIA.Hwif.AsyncRequestEvent get()
        {
            return m_handle;
        }

        public MELMELIA.Hwif.AsyncRequestEvent MemberSelection()
        {
            return m_handle;
        }

        private void cleanup()
        {
            // A null handle is skipped, so disposing a wrapper built with null does nothing.
            IDisposable handle = m_handle;
            if (handle != null)
            {
                handle.Dispose();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid()
        {
            return (m_handle != null);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing is released; only the public Dispose reaches cleanup.
            if (disposing) cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
