using System.Threading;

namespace MELMELIA.Hwif
{
  internal class SyncScanRequest : AsyncRequest
  {
    private readonly AbortableEvent m_waitHandle;

    public override bool RequiresInOrderCompletion
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Waits until the request is complete.
    /// </summary>
    /// <returns>False if the wait was terminated because hardware access was disabled.</returns>
    public bool Wait()
    {
      // No timeout: only OnComplete setting the handle, or hardware access being disabled, ends
      // the wait.
      return m_waitHandle.WaitOne(Timeout.Infinite);
    }

    protected override void OnComplete()
    {
      m_waitHandle.Set();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The wait handle is disposed even if base disposal throws; when finalizing it is left
        // alone.
        try
        {
          base.Dispose(disposing);
        }
        finally
        {
          m_waitHandle.Dispose();
        }
      }
      else
      {
        base.Dispose(disposing);
      }
    }
  }
}
