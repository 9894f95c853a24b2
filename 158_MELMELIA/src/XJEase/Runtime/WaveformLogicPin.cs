/*
 * Pairs a pin with no definite waveform value in its own scan with the logic blocks that may fix
 * it later; WaveformCapture tries the blocks in collection order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.XJEase.Runtime
{
  /// <summary>
  /// Stores a pin and the associated logic blocks for later processing
  /// </summary>
  public class WaveformLogicPin
  {
    public readonly IActivePin PinToSave;
    public readonly IReadOnlyCollection<RTLogicBlock> LogicBlocks;

    public WaveformLogicPin(IActivePin pinToSave,
      IReadOnlyCollection<RTLogicBlock> logicBlocks)
    {
      PinToSave = pinToSave;
      LogicBlocks = logicBlocks;
    }

    public override string ToString()
    {
      // Formats the pin name followed by each block's node list.
      var stringBld = new StringBuilder(PinToSave.DisplayName);
      foreach (RTLogicBlock logicBlock in LogicBlocks)
      {
        stringBld.Append($", logic block {logicBlock.NodesListString}");
      }

      return stringBld.ToString();
    }
  }
}
