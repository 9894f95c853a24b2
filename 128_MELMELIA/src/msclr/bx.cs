/*
 * Owns one DataSetXJLink2 reference and disposes it when the wrapper is disposed, so the data
 * set's lifetime can be scoped with a using block; get and op_MemberSelection both return that
 * same reference without giving up ownership.
 */
using System;
using System.Runtime.CompilerServices;

namespace msclr
{
    internal class bx : IDisposable
    {
        private MELMELIA.Hwif.XJLink2.DataSetXJLink2 m_handle;

        public bx(MELMELIA.Hwif.XJLink2.DataSetXJLink2 _ptr)
        {
            m_handle = _ptr;
        }

        public MELMELIA.Hwif.XJLink2.DataSetXJLink2 get()
        {
            return m_handle;
        }

        [SpecialName]
        public MELMELIA.Hwif.XJLink2.DataSetXJLink2 op_MemberSelection()
        {
            return m_handle;
        }

        private void ReleaseHandle()
        {
            // A null handle is skipped, so disposing a wrapper built around null does nothing.
            if (m_handle != null)
            {
                ((IDisposable)m_handle).Dispose();
            }
        }

        private bool valid()
        {
            return (m_handle != null);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseHandle();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
