using System;

namespace MELMELIA.Hwif
{
  /// <summary>
  /// Exception indicating that a position sensing action timed out waiting for RTCK.
  /// </summary>
  [Serializable]
  public class RtckTimeoutException : HardwareException
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    protected RtckTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The inner exception.</param>
    public RtckTimeoutException(string message, Exception inner)
      : base(message, inner)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param>
    public RtckTimeoutException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public RtckTimeoutException()
    {
    }
  }
}
