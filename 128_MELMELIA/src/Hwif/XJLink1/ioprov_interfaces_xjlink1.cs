/*
 * Declares two I/O provider contracts. One starts transfers from AsyncControl objects and returns
 * read and write outcomes as ErrorCode values. The other issues ioctl requests against raw
 * overlapped pointers.
 */
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink1
{
  public interface IXJLink1IoProvider
  {
    uint SerialNumber
    {
      get;
    }

    void StartIo(AsyncControl ctrl);
    ErrorCode GetReadResult(AsyncControl ctrl);
    ErrorCode GetWriteResult(AsyncControl ctrl);
    void CancelAll();
    void CheckUnplugged();
  }

  interface IIoctlIoProvider
  {
    Frequency TckFrequency
    {
      get;
    }

    /// <summary>
    /// Both ioctl methods take untyped pointers, so implementers and callers need an unsafe
    /// context.
    /// </summary>
    unsafe bool StartIoctl(IoctlRequest request, void* ol);
    unsafe uint GetIoctlResult(void* ol);
    void CheckUnplugged();
    void ErrorOccurred();
  }
}
