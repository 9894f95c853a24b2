/*
 * Holds one RawXJLink2Handle and disposes it when the holder is disposed; the handle is set once
 * in the constructor and both get and op_MemberSelection return it unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MELMELIA.Hwif;

namespace msclr
{
    internal class RawXJLink2HandleHolder : IDisposable
    {
        private MELMELIA.Hwif.RawXJLink2Handle m_handle;

        public RawXJLink2HandleHolder(MELMELIA.Hwif.RawXJLink2Handle _ptr)
        {
            this.m_handle = _ptr;
        }

        /// <summary>
        /// Returns the same handle as op_MemberSelection.
        /// </summary>
        public MELMELIA.Hwif.RawXJLink2Handle get()
        {
            return this.m_handle;
        }

        [SpecialName]
        public MELMELIA.Hwif.RawXJLink2Handle op_MemberSelection()
        {
            return this.m_handle;
        }
        /// <summary>
        /// A null handle is skipped, so a holder built with null disposes nothing.
        /// </summary>
        private void ReleaseHandle()
        {
            MELMELIA.Hwif.RawXJLink2Handle rawXJLink2Handle = this.m_handle;
            if (rawXJLink2Handle != null)
            {
                var handle = rawXJLink2Handle;
                if (handle != null)
                {
                    handle.Dispose();
                }
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid()
        {
            return this.m_handle != null;
        }
        /// <summary>
        /// Only a call with disposing true releases the handle.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseHandle();
            }
        }
        /// <summary>
        /// Releases the handle through Dispose(true), then tells the runtime not to finalize this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
