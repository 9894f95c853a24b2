/*
 * An owning wrapper around an XJLink2Handle. Disposing the wrapper disposes the wrapped handle
 * when one is present. op_MemberSelection and get both return the raw handle without giving up
 * ownership.
 */
using System;
using System.Runtime.CompilerServices;

using MELMELIA.Hwif.XJLink2;

namespace msclr
{
    internal class AutoXJLink2Handle : IDisposable
    {
        private XJLink2Handle m_handle;

        public AutoXJLink2Handle(XJLink2Handle _ptr)
        {
            m_handle = _ptr;
        }

        public XJLink2Handle op_MemberSelection()
        {
            return m_handle;
        }
        /// <summary>
        /// The handle is copied to a local, and b becomes 1 only when it is non-null, so a wrapper
        /// holding null disposes nothing.
        /// </summary>
        private void DestroyHandle()
        {
            XJLink2Handle handle = m_handle;
            int b;
            if (null != handle)
                b = 1;
            else
                b = 0;
            
            if ((byte)b != 0)
            {
                var disp = handle;
                if (null != disp)
                {
                    ((IDisposable)disp).Dispose();
                }
            }
        }
        /// <summary>
        /// Returns true exactly when a handle is held, using the same 1-or-0 test as DestroyHandle.
        /// </summary>
        private bool valid()
        {
            int b;
            if (null != m_handle)
                b = 1;
            else
                b = 0;
            return (byte)b != 0;
        }
        /// <summary>
        /// The handle is disposed only when disposing is true, the path taken by the public
        /// Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DestroyHandle();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public XJLink2Handle get()
        {
            return m_handle;
        }
    }
}
