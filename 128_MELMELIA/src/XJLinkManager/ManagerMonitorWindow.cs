/*
 * A hidden form that watches for XJLink device changes. On construction it creates a native
 * message window tied to its own handle and throws if that fails. WndProc turns the device-changed
 * message into an XJLinkModified event that carries a slot number. Both dispose paths destroy the
 * native window before base disposal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting;
using System.Windows.Forms;

using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Carries the slot number of the device that changed, taken from the message's LParam.
    /// </summary>
    class XJLinkModifiedEventArgs : EventArgs
    {
        public readonly int Slot;

        public XJLinkModifiedEventArgs(int slot)
        {
            Slot = slot;
        }
    }

    class ManagerMonitorWindow : MonitorWindow
    {
        private int m_msgDeviceAdded;
        private int m_msgDeviceRemoved;
        private int m_msgDeviceChanged;

        private unsafe HWND__* m_hwndMessage;

        public unsafe ManagerMonitorWindow()
        {
            // The native window is bound to this form's Handle, so reading Handle here forces the
            // form's own window to exist first.
            m_hwndMessage = NativeUtils.hwfXJLink2MonitorCreateWindow(this.Handle);

            if (m_hwndMessage == null)
            {
                throw new XJLinkException("Unable to create message window for device monitoring.");
            }

            // If anything in the try block throws, base.Dispose(true) runs before the exception
            // propagates out of the constructor.
            bool succeeded = false;
            try
            {
                GC.KeepAlive(this);
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeManaged()
        {
            WindowsMessageDispose();
        }

        public int MsgDeviceAdded
        {
            get { return m_msgDeviceAdded; }
        }

        public int MsgDeviceRemoved
        {
            get { return m_msgDeviceRemoved; }
        }

        public event EventHandler<XJLinkModifiedEventArgs> XJLinkModified;

        protected void raise_XJLinkModified(Object value0, XJLinkModifiedEventArgs value1)
        {
            var value = XJLinkModified;
            if (null != value)
                value(value0, value1);
        }

        /// <summary>
        /// The handle is set to null after DestroyWindow, so a second call from the other dispose
        /// path does nothing.
        /// </summary>
        private unsafe void WindowsMessageDispose()
        {
            if (m_hwndMessage != null)
            {
                NativeUtils.DestroyWindow(m_hwndMessage);
                m_hwndMessage = null;
            }
            GC.KeepAlive(this);
        }

        protected override void WndProc(ref Message m)
        {
            // Only the device-changed message id is handled here. Every other message goes to the
            // base procedure unchanged.
            if (m.Msg == m_msgDeviceChanged)
            {
                raise_XJLinkModified(this, new XJLinkModifiedEventArgs((int)m.LParam));
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Both branches put the base dispose in a finally block, so the base form is disposed even
        /// if destroying the native window throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    WindowsMessageDispose();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
