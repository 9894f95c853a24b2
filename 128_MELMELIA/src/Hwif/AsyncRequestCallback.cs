/*
 * Adapts an async request so that its completion is reported through a scan-event delegate, which
 * receives the request's dataset and status.
 */
namespace MELMELIA.Hwif
{
  internal class AsyncRequestCallback : AsyncRequest
  {
    public ScanEventHandler Callback;

    public override bool RequiresInOrderCompletion
    {
      get
      {
        // Any callback forces in-order completion.
        if (Callback != null)
        {
          return true;
        }

        return base.RequiresInOrderCompletion;
      }
    }

    protected override void OnComplete()
    {
      if (Callback != null)
      {
        var args = new ScanEventArgs(Dataset, Status);
        Callback(this, args);
        // Clearing Dataset leaves the dataset with the handler rather than with the request.
        if (args.KeepDataSet)
        {
          Dataset = null;
        }
      }
    }

    public AsyncRequestCallback(ScanEventHandler callback, bool checkChain)
    {
      Callback = callback;

      try
      {
        CheckChain = checkChain;
      }
      catch
      {
        Dispose();
        throw;
      }
    }

    public AsyncRequestCallback()
    {
    }
  }
}
