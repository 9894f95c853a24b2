/*
 * Adds input and output offsets to the chain description and lists the stages of an asynchronous
 * transfer.
 */
using MELMELIA.Hwif;
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink1
{
  internal class ChainDescXJLink1 : ChainDesc
  {
    public uint OffsetOut;
    public uint OffsetIn;
  }

  public enum AsyncState
  {
    New,
    Queued,
    Pending1,
    Pending2,
    ReadComplete,
    WriteComplete,
    Complete,
    Error
  }
}
