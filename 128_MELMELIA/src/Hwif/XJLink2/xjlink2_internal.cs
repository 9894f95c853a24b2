/*
 * Defines internal types for second-generation hardware I/O. These are command codes, opaque
 * structs with a fixed native size, FPGA failure and pin assignment codes, the I/O provider
 * contract and packet type codes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using MELMELIA.Common;

namespace MELMELIA.Hwif.XJLink2
{
  enum IoCommand
  {
    I2cWrite = 0,
    I2cRead = 1,
    Spi1AdcRead = 2,
    Spi2AdcRead = 3,
    FrequencyRead = 4,
    DnaRead = 5,
    /// <summary>
    /// Codes 6 and 7 have no name here; the list jumps from DnaRead = 5 to IrqClear = 8.
    /// </summary>
    IrqClear = 8,
    StatusClear = 9,
    UsbMode = 10,
    ClkEnable = 11,
    InterruptEnable = 12
  }

  unsafe delegate void JtagBlockConfigWriter(JtagBlockConfig block);

  public delegate void PinConfigWriter(ushort[] values);

  [StructLayout(LayoutKind.Sequential, Size = 56)]
  [System.Runtime.CompilerServices.NativeCppClass]
  unsafe struct IoCommandDirect
  {
    /// <summary>
    /// The struct has no readable fields and only fixes its size at 56 bytes. Managed code can hold
    /// or pass the native structure whole without reading into it.
    /// </summary>
    fixed byte _fakeBufferForstructureSize[56];
  }

  public enum FpgaFailureMode
  {
    GeneralIo = 1,
    PowerDown = 2,
    PowerUp = 3,
    Download = 4,
    Done = 5,
    nInit = 6,
  }

  public enum FpgaPinAssignment
  {
    Logic0 = 0,
    Logic1 = 1,
    SigGen = 2,
    Leds = 3,
    Tck1 = 4,
    /// <summary>
    /// SwdClk shares 4 with Tck1, and SwdIo shares 12 with Tdi1, so the paired names cannot be told
    /// apart at run time.
    /// </summary>
    SwdClk = Tck1,
    Tck2 = 5,
    Tck3 = 6,
    Tck4 = 7,
    Tms1 = 8,
    Tms2 = 9,
    Tms3 = 10,
    Tms4 = 11,
    Tdi1 = 12,
    SwdIo = Tdi1,
    Tdi2 = 13,
    Tdi3 = 14,
    Tdi4 = 15
  }

  interface IXJLink2IoProvider : IDisposable
  {
    uint SerialNumber { get; }
    void DownloadFpgaImage(byte[] image);
    WaitHandle InitialiseAdditionalIo();
    void AdditionalIoComplete();
    void StartWrite(PendingIoWrite write);
    void StartRead(PendingIoRead read);
    void CancelIo();
    void CheckUnplugged();
    void HandleAsyncException(HardwareException he);
    void FlushPendingInterrupts();
  }

  /// <summary>
  /// Defines a list of possible packet types
  /// </summary>
  [Flags]
  public enum PacketType
  {
    /// <summary>
    /// Several codes repeat: JtagData and SwdRawSend are both 0x80, JtagBlockConfig and
    /// LogicAnalyser 0x10, and TmsData and ReadStatus 0x20. A value therefore cannot be mapped back
    /// to a single name. Checkpoint is 0, so a flag test for it is always true.
    /// </summary>
    Checkpoint = 0x00,
    JtagData = 0x80,
    JtagDataTdo = 0x81,
    JtagDataTms = 0x82,
    JtagDataLastWord = 0x84,
    JtagDataWithTms = 0x88,
    JtagDataShiftTmsHigh = 0x90,

    PioWrite = 0x40,
    PioReadWrite = 0x41,

    SwdWriteWithRetry = 0x32,
    SwdReadWithRetry = 0x33,
    SwdClearError = 0x04,

    SwdRawSend = 0x80,
    SwdRawReceive = 0x91,

    ClockTck = 0x70,
    Sleep = 0x71,
    TmsData = 0x20,
    JtagBlockConfig = 0x10,

    PinConfig = 0x01,
    LedControl = 0x02,
    Io = 0x08,
    LogicAnalyser = 0x10,
    ReadStatus = 0x20,
  }
}
