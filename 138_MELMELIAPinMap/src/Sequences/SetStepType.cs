using System;
using System.Collections.Generic;
using ProtoBuf;
using MELMELIA.Common;

namespace MELMELIA.PinMap.Sequences
{
  /// <summary>
  /// Describes a <see cref="SetStep"/>
  /// </summary>
  [System.Serializable]
  [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
  public class SetStepType
  {
    [ProtoMember(1)]
    string m_pioPinName;
    [ProtoMember(2)]
    public readonly PinUsage Usage;

    [ProtoMember(3)]
    public bool IsExternal { get; set; }

    /// <summary>
    /// Gets or sets the PIO pin being configured
    /// </summary>
    public string PioPinName
    {
      get { return m_pioPinName; }
      set
      {
        // Enforces the rule that a pin name is required when the usage is PIO and must be null
        // otherwise.
        if (value == null && Usage == PinUsage.PIO)
        {
          throw new ArgumentNullException(
            "PIO pin cannot be null if usage is PIO"
          );
        }
        else if (value != null && Usage != PinUsage.PIO)
        {
          throw new ArgumentException(
            "PIO pin must be null if usage is not PIO"
          );
        }
        m_pioPinName = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SetStepType"/> class for a TCI pin.
    /// </summary>
    /// <param name="usage">The pin usage.</param>
    public SetStepType(PinUsage usage)
    {
      Usage = usage;
      IsExternal = false;
      m_pioPinName = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SetStepType"/> class for a PIO pin.
    /// </summary>
    /// <param name="pioPinname">The PIO pin name.</param>
    public SetStepType(string pioPinname)
    {
      Usage = PinUsage.PIO;
      IsExternal = false;
      // The PIO constructor does not check for a null name, unlike the setter.
      m_pioPinName = pioPinname;
    }

    internal SetStepType(SetStepType other)
    {
      Usage = other.Usage;
      m_pioPinName = other.m_pioPinName;
      IsExternal = other.IsExternal;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    /// <exception cref="Exception">Throw if the pin usage is invalid</exception>
    public override string ToString()
    {
      // Only the TDI/TDO pairs and PIO have a text form; any other usage throws, and so does
      // comparing it with SetStepTypeComparer.
      switch (Usage)
      {
        case PinUsage.TDI:
        case PinUsage.TDO:
        case PinUsage.TDI2:
        case PinUsage.TDO2:
        case PinUsage.TDI3:
        case PinUsage.TDO3:
        case PinUsage.TDI4:
        case PinUsage.TDO4:
          return OutputFormatAttribute.ToString(Usage);
        case PinUsage.PIO:
          return PioPinName;
        default:
          throw new Exception(
            "Invalid PinUsage in SetStepType - " + Usage.ToString()
          );
      }
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
    /// </returns>
    public bool Equals(SetStepType other)
    {
      // If parameter is null return false.
      if (other == null)
      {
        return false;
      }
      if (Usage != other.Usage) return false;
      if (PioPinName != other.PioPinName) return false;
      if (IsExternal != other.IsExternal) return false;

      return true;
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      return Equals(obj as SetStepType);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
      int hashCode = Usage.GetHashCode();

      // IsExternal is not hashed, so steps that differ only in it share a hash code but are still
      // not equal.
      if (PioPinName != null) hashCode ^= PioPinName.GetHashCode();

      return hashCode;
    }
  };

  class SetStepTypeComparer : IComparer<SetStepType>
  {
    private SetStepTypeComparer() { }

    public static readonly SetStepTypeComparer Instance
      = new SetStepTypeComparer();

    public int Compare(SetStepType x, SetStepType y)
    {
      // Orders steps by display text with a culture-sensitive comparison, so PIO names and TDI/TDO
      // names sort together.
      return string.Compare(x.ToString(), y.ToString());
    }
  }
}
