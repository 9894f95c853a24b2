/*
 * Extends the async I/O queue so that each stage of traffic is recorded through RecPlay:
 * submission, dequeue, write start, write completion and read completion. Every override records
 * first and then calls the base queue, so the recorded order follows the order of calls.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink2
{
  /// <summary>
  /// Async I/O queue implementation for record mode.
  /// </summary>
  internal class IoQueueRecord : IoQueue
  {
    internal IoQueueRecord(IXJLink2IoProvider provider, BufferCache buffers, System.Threading.EventWaitHandle abortTimers)
      : base(provider, buffers, abortTimers)
    {
    }

    public override DataSet SubmitRequest(AsyncRequest request, bool needReplacement)
    {
      RecPlay.RecordAsyncSubmit(request);
      return base.SubmitRequest(request, needReplacement);
    }

    internal override void CompleteWrite(PendingIoWrite completedWrite)
    {
      RecPlay.RecordAsyncWriteComplete(completedWrite.Buffer, completedWrite.Error == 0);
      base.CompleteWrite(completedWrite);
    }

    internal override void CompleteRead(PendingIoRead completedRead)
    {
      // A read that returned no bytes and has a zero status is not recorded.
      if ((completedRead.BytesRead > 0) || (completedRead.Status != 0))
      {
        RecPlay.RecordAsyncReadComplete(completedRead.Buffer, completedRead.BytesRead);
      }
      base.CompleteRead(completedRead);
    }

    private protected override AsyncRequest[] DequeueRequests()
    {
      var requests = base.DequeueRequests();

      var reqCount = requests.Length;
      // An empty dequeue records nothing.
      if (reqCount > 0)
      {
        // Sums the OutSize of each dequeued request's dataset. For example, requests of 64 and 32
        // bytes record 96.
        uint totalBytes = 0;
        for (var i = 0; i < requests.Length; ++i)
        {
          totalBytes += requests[i].Dataset.OutSize;
        }

        RecPlay.RecordAsyncDequeue2(totalBytes);
      }

      return requests;
    }

    private protected override void StartWrite(PendingIoWrite write)
    {
      // Sums BytesTotal over the requests packed into this write, and records it with the write's
      // buffer range.
      uint totalBytes = 0;
      foreach(var request in write.Requests)
      {
        totalBytes += request.BytesTotal;
      }

      RecPlay.RecordAsyncWrite2(write.Buffer, write.Offset, write.Length, totalBytes);

      base.StartWrite(write);
    }
  }
}
