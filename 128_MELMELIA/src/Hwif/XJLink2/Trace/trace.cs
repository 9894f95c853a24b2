/*
 * Declares the trace packet handler callback and the four states a programmable I/O pin can take.
 */
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink2.Trace
{
  unsafe delegate ushort[] PacketHandler(int tap, PacketType packetType, ushort* buffer, int packetWordCount);

  public enum PioState : byte
  {
    Unselected = 0,
    TriState,
    DrivenLow,
    DrivenHigh,
  }  
}
