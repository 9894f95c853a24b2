using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace MELMELIA.Hwif
{
  /// <summary>
  /// The exception that is thrown when an attempt has been made to retrieve data before valid data is available.
  /// </summary>
  [Serializable()]
  public class NoValidDataException : HardwareException
  {
    /// <summary>
    /// Creates a new instance of the NoValidDataException class.
    /// </summary>
    /// <param name="format">The format of the error message.</param>
    /// <param name="args">The format arguments.</param>
    public NoValidDataException(string format, params object[] args)
      : base(string.Format(CultureInfo.CurrentCulture, format, args))
    {
    }

    /// <summary>
    /// Creates a new instance of the NoValidDataException class.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The streaming context.</param>
    protected NoValidDataException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Creates a new instance of the NoValidDataException class.
    /// </summary>
    /// <param name="message">The message associated with this instance.</param>
    /// <param name="inner">The inner exception associated with this instance.</param>
    public NoValidDataException(string message, Exception inner)
      : base(message, inner)
    {
    }

    /// <summary>
    /// Creates a new instance of the NoValidDataException class.
    /// </summary>
    /// <param name="message">The message associated with this instance.</param>
    public NoValidDataException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// Creates a new instance of the NoValidDataException class.
    /// </summary>
    public NoValidDataException()
    {
    }
  }
}
