using System;

namespace MELMELIA.Hwif
{
  /// <summary>
  /// The exception that is thrown when a SWD method fails.
  /// </summary>
  [Serializable]
  public class SwdHardwareException : HardwareException
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    protected SwdHardwareException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public SwdHardwareException(string message, Exception inner)
      : base(message, inner)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public SwdHardwareException(string message) : base(message)
    {
    }

    /// <summary>
    /// Default Constructor.
    /// </summary>
    public SwdHardwareException()
    {
    }
  }
}
