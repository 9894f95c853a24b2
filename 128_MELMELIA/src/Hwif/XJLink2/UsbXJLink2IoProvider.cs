/*
 * Starts the USB interrupt read as an overlapped DeviceIoControl into the 64-byte interrupt
 * buffer.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink2
{
  /// <summary>
  /// USB I/O provider for the XJLink2
  /// </summary>
  internal class UsbXJLink2IoProvider : XJLink2IoProvider
  {
    internal UsbXJLink2IoProvider(XJLink2Handle hh)
      : base(hh)
    {
    }

    private protected override unsafe void StartInterruptRead()
    {
      if (NativeMethods.DeviceIoControl(m_hh.DeviceHandle, 4262617096u,
        (int*)0L, 0, m_interruptBuf, 64, null, m_interruptOl) == 0)
      {
        var err = NativeMethods.GetLastError();
        // ERROR_IO_PENDING means the read is in progress, so only other errors throw.
        if (err != ERROR_IO_PENDING)
        {
          throw new HardwareException("Failed to read switch status: {0}",
            InteropUtils.StringFromAnsi(NativeMethods.ErrorWindowsMessage(err)));
        }
      }

      // Keeps this object reachable until the native call has been issued.
      GC.KeepAlive(this);
    }
  }
}
