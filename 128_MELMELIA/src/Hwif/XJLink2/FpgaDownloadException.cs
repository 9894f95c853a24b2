using System;

namespace MELMELIA.Hwif.XJLink2
{
  /// <summary>
  /// Exception indicating firmware download failed.
  /// </summary>
  [Serializable]
  public class FpgaDownloadException : HardwareException
  {
    private FpgaFailureMode m_mode;

    /// <summary>
    /// Processing stage that the firmware download failed.
    /// </summary>
    public FpgaFailureMode FailureMode
    {
      get
      {
        return m_mode;
      }
    }

    /// <summary>
    /// Deserializing constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected FpgaDownloadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
      : base(info, context)
    {
    }

    /// <summary>
    /// Construct from an inner exception.
    /// </summary>
    /// <param name="message">Error message.</param>
    /// <param name="mode">FPGA download failure mode.</param>
    /// <param name="inner">the inner exception.</param>
    public FpgaDownloadException(string message, FpgaFailureMode mode, Exception inner)
      : base(message, inner)
    {
      m_mode = mode;
    }

    /// <summary>
    /// Construct from a message.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="mode">FPGA download failure mode.</param>
    public FpgaDownloadException(string message, FpgaFailureMode mode)
      : base(message)
    {
      m_mode = mode;
    }

    /// <summary>
    /// Construct from an IO control exception.
    /// </summary>
    /// <param name="ioce"></param>
    public FpgaDownloadException(IoctlException ioce)
      : base("Firmware download failed: " + ioce.Message, ioce)
    {
      // A positive AdditionalInfo is read as a stage code, unless the error is
      // ERROR_INSUFFICIENT_BUFFER; zero, a negative value, or that error give GeneralIo.
      if (ioce.AdditionalInfo > 0 && ioce.ErrorCode != Win32Error.ERROR_INSUFFICIENT_BUFFER)
      {
        m_mode = (FpgaFailureMode)ConvertFailureMode((FPGA_FAILURE_MODE)ioce.AdditionalInfo);
      }
      else
      {
        m_mode = FpgaFailureMode.GeneralIo;
      }
    }

    /// <summary>
    /// Construct without specifying message.
    /// </summary>
    public FpgaDownloadException()
      : base("Firmware download failed")
    {
      m_mode = FpgaFailureMode.GeneralIo;
    }

    /// <summary>
    /// Only the six listed values pass through; anything else becomes GeneralIo, so callers never
    /// get an undefined mode. The cast relies on both enums sharing numeric values for these
    /// members.
    /// </summary>
    private static FpgaFailureMode ConvertFailureMode(FPGA_FAILURE_MODE mode)
    {
      switch (mode)
      {
        case FPGA_FAILURE_MODE.GeneralIo:
        case FPGA_FAILURE_MODE.InvalidFile:
        case FPGA_FAILURE_MODE.ProgramRejected:
        case FPGA_FAILURE_MODE.FileReadback:
        case FPGA_FAILURE_MODE.PriorCorruption:
        case FPGA_FAILURE_MODE.PostCorruption:
          return (FpgaFailureMode)mode;

        default:
          return FpgaFailureMode.GeneralIo;
      }
    }
  }
}
