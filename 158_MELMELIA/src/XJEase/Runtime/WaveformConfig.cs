/*
 * Serializable settings naming the pins to capture, plus function and group strings;
 * WaveformCapture matches Pins against pin display names and PIO pin names.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Target.Serialization;

namespace MELMELIA.XJEase.Runtime
{
  /// <summary>
  /// Represents a waveform config "blob".
  /// </summary>
  [Serializable]
  [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
  public class WaveformConfig
  {
    /// <summary>
    /// Defaults to no pins and null function and group.
    /// </summary>
    public WaveformConfig()
        : this(new List<string>(), null, null)
    {
    }

    public WaveformConfig(IEnumerable<string> pins, string function, string group)
    {
      Pins = pins;
      Function = function;
      Group = group;
    }

    public readonly IEnumerable<string> Pins;
    public readonly string Function;
    public readonly string Group;
  }
}
