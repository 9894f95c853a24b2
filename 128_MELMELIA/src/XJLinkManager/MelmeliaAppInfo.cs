/*
 * Holds the name, id and waitable handle of an application connected to the manager. HasExited
 * polls that handle without blocking, and disposing closes it.
 */
using System;
using System.Runtime.ExceptionServices;
using Microsoft.Win32.SafeHandles;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Stores app information for applications connected to the manager.
    /// </summary>
    unsafe class MelmeliaAppInfo : IDisposable
    {
        private string m_name;
        private uint m_id;
        private readonly SafeFileHandle m_handle;

        public uint Id
        {
            get { return m_id; }
        }

        public bool HasExited
        {
            get
            {
                IntPtr h = m_handle.DangerousGetHandle();
                // A zero timeout makes WaitForSingleObject return at once; only a result of 0
                // (signalled) counts as exited, so a timeout or a failure both read as still
                // running.
                bool r = Kernel32.WaitForSingleObject(h.ToPointer(), 0) == 0;
                // Keeps the SafeFileHandle from being finalized and closed while its raw value is
                // in use above.
                GC.KeepAlive(this);
                return r;
            }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public void Register()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_handle.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
