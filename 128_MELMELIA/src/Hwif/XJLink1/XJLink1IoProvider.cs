/*
 * Adapts an XJLink1Handle to the I/O provider interfaces: it forwards properties and calls to the
 * handle and starts ioctls on the handle's device.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink1
{
    internal class XJLink1IoProvider : IXJLink1IoProvider, IIoctlIoProvider
    {
        private XJLink1Handle m_hh;

        internal XJLink1IoProvider(XJLink1Handle hh)
        {
            m_hh = hh;
        }

        public virtual Frequency TckFrequency
        {
            get
            {
                return m_hh.TckFrequency;
            }
        }

        public virtual uint SerialNumber
        {
            get
            {
                return m_hh.SerialNumber;
            }
        }

        public unsafe virtual void CancelAll()
        {
            Module1.CancelIo(m_hh.DeviceHandle);
            // GC.KeepAlive keeps this object reachable until the native call has returned.
            GC.KeepAlive(this);
        }

        public virtual void CheckUnplugged()
        {
            m_hh.CheckUnplugged();
        }

        /// <summary>
        /// Returns true when DeviceIoControl finishes at once, and false when it reports
        /// ERROR_IO_PENDING, in which case completion comes later through the overlapped structure
        /// at ol. Any other error becomes a HardwareException carrying the system message text.
        /// </summary>
        public unsafe virtual bool StartIoctl(IoctlRequest request, void* ol)
        {
            const uint ERROR_IO_PENDING = 997;
            // OutBuffer and OutSize go in the argument slots ahead of InBuffer and InSize, and no
            // byte-count pointer is passed.
            if (Module1.DeviceIoControl(m_hh.DeviceHandle, request.Code, request.OutBuffer, request.OutSize, request.InBuffer, request.InSize, null, (_OVERLAPPED*)ol) != 0)
            {
                GC.KeepAlive(this);
                return true;
            }
            uint err = Module1.GetLastError();
            if (err == ERROR_IO_PENDING)
            {
                GC.KeepAlive(this);
                return false;
            }
            object[] args = new object[] { InteropUtils.StringFromAnsi(Module1.ErrorWindowsMessage(err)) };
            throw new HardwareException("Operation failed: {0}", args);
        }

        /// <summary>
        /// Any reported error is recorded on the handle as its timeout flag.
        /// </summary>
        public virtual void ErrorOccurred()
        {
            m_hh.TimeOutOccurred = true;
        }
    }
}
