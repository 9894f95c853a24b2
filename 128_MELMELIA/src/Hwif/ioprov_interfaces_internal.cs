/*
 * Declares the I/O queue contract: submitting normal and interrupt requests, start, restart,
 * holdoff, flush and several checkpoint forms. It also declares a tap provider hierarchy. The two
 * hardware generations share ClockChain, while each adds its own call for sending TMS data.
 */
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Common;
using MELMELIA.Hwif.XJLink2;

namespace MELMELIA.Hwif
{
  interface IIoQueue
  {
    bool IsRunning { get; }
    bool InHoldoff { get; }

    DataSet SubmitRequest(AsyncRequest request, bool needReplacement);
    DataSet SubmitInterruptRequest(AsyncRequest request, bool needReplacement);
    void Start();
    void Restart();
    void Holdoff();
    void Flush();

    void Checkpoint(int timeoutMs);
    void Checkpoint();
    void CheckpointForceSync(bool forceSync);
    void HoldoffCheckpoint();
  }

  interface ITapIoProviderXJLink2 : ITapIoProvider
  {
    void SendTms(byte data, int length);
  }

  interface ITapIoProvider
  {
    void ClockChain(uint count);
  }

  interface ITapIoProviderXJLink1 : ITapIoProvider
  {
    void SendByte(byte tmsByte);
  }
}
