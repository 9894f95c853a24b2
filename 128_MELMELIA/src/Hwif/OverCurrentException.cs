using System;

namespace MELMELIA.Hwif
{
  /// <summary>
  /// Exception indicating an over-current condition.
  /// </summary>
  [Serializable()]
  public class OverCurrentException : HardwareException
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    protected OverCurrentException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param>
    /// <param name="inner">The inner exception.</param>
    public OverCurrentException(string message, Exception inner)
      : base(message, inner)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="message">The error message.</param>
    public OverCurrentException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public OverCurrentException()
    {
    }
  }
}
