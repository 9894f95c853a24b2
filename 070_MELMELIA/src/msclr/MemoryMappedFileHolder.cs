/*
 * Holds a MemoryMappedFile and disposes it when the holder is disposed. op_MemberSelection hands
 * out the wrapped instance, and valid reports whether one is held. There is no finalizer, and
 * Dispose(false) does nothing. So the mapping is released only through an explicit Dispose call.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace msclr
{
    internal class MemoryMappedFileHolder : IDisposable
    {
        private MemoryMappedFile m_handle;

        [SpecialName]
        public MemoryMappedFile op_MemberSelection()
        {
            return m_handle;
        }

        private void DisposeManaged()
        {
            // A null handle is allowed and simply skipped. The field is not cleared after
            // disposal, so op_MemberSelection still returns the disposed instance.
            MemoryMappedFile handle = m_handle;
            if (handle != null)
            {
                handle.Dispose();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid()
        {
            return m_handle != null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
        }

        public MemoryMappedFileHolder(MemoryMappedFile _ptr)
        {
            m_handle = _ptr;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
