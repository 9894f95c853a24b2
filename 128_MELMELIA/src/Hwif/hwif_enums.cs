namespace MELMELIA.Hwif
{
  /// <summary>
  /// None is -1 so that it stays distinct from Normal, which holds the default value 0.
  /// </summary>
  public enum AuthCodePurpose
  {
    None = -1,
    Normal = 0,
    [MELMELIA.Common.OutputFormat("Evaluation")]
    Evaluation = 1,
    [MELMELIA.Common.OutputFormat("Academic")]
    Academic = 2,
    [MELMELIA.Common.OutputFormat("Contract Manufacturer")]
    Manufacturer = 3,
    [MELMELIA.Common.OutputFormat("Demonstration")]
    Demonstration = 4
  }

  /// <summary>
  /// Each module's value is 1 shifted left by its AuthIndex, e.g. index 8 gives 256 for NewLayout.
  /// Keep the two in step when adding a module.
  /// </summary>
  [System.FlagsAttribute()]
  public enum AuthModule
  {
    None = 0,
    /// <summary>No module chosen yet.</summary>
    Unknown = None,
    [AuthIndex(0)]
    [MELMELIA.Common.EnumString("XJLink Hardware")]
    Hardware = 1,
    [MELMELIA.Common.EnumString("XJEase")]
    [FeatureName("xjdeveloper")]
    [AuthIndex(1)]
    XJEase = 2,
    [MELMELIA.Common.EnumString("XJAnalyser")]
    [FeatureName("xjanalyser")]
    [AuthIndex(2)]
    XJAnalyser = 4,
    [MELMELIA.Common.EnumString("XJDebug")]
    [System.ObsoleteAttribute()]
    [FeatureName("xjdebug")]
    [AuthIndex(3)]
    XJDebug = 8,
    [MELMELIA.Common.EnumString("XJRunner")]
    [AuthIndex(4)]
    [FeatureName("xjrunner")]
    XJRunner = 16,
    [MELMELIA.Common.EnumString("Layout Viewer")]
    [FeatureName("layoutviewer")]
    [AuthIndex(5)]
    OldLayout = 32,
    [MELMELIA.Common.EnumString("XJFlash")]
    [FeatureName("xjflash")]
    [AuthIndex(6)]
    XJFlash = 64,
    [FeatureName("xjrunnersp")]
    [AuthIndex(7)]
    [MELMELIA.Common.EnumString("XJRunner SP")]
    XJRunnerSP = 128,
    [AuthIndex(8)]
    [MELMELIA.Common.EnumString("Layout Viewer (post v3.8)")]
    [FeatureName("layoutviewer2")]
    NewLayout = 256,
    [AuthIndex(9)]
    [MELMELIA.Common.EnumString("XJEase Unlimited")]
    [FeatureName("xjdeveloperunlimited")]
    XJEaseUnlimited = 512,

    // Name the runtime uses for the value above
    XJLink = Hardware,
    // Name the designer plug-ins use for the XJDeveloper licence; the same attributes as XJEase,
    // since ToString of that value may give this name
    [MELMELIA.Common.EnumString("XJEase")]
    [FeatureName("xjdeveloper")]
    [AuthIndex(1)]
    DeveloperLicense = XJEase,
    // Name the circuit view's analyser plug-in (055) uses for the analyser licence; the same
    // attributes as XJAnalyser
    [MELMELIA.Common.EnumString("XJAnalyser")]
    [FeatureName("xjanalyser")]
    [AuthIndex(2)]
    Licensed = XJAnalyser,
    // Name the view items' analyser entry (055) uses for the analyser licence; the same attributes
    // as XJAnalyser
    [MELMELIA.Common.EnumString("XJAnalyser")]
    [FeatureName("xjanalyser")]
    [AuthIndex(2)]
    ProjectFlowCtrl = XJAnalyser,
    // The layout viewer's (129) modules: either of the first two opens a board; it releases the last two
    [AuthIndex(10)]
    MelmeliaDesignStudio = 1024,
    [AuthIndex(11)]
    MelmeliaHwif = 2048,
    [AuthIndex(12)]
    Scriptui_ODBOutput = 4096,
    LayoutViewer = NewLayout,
  }

  /// <summary>
  /// Numbering starts at 1, so Dr is 2, Config is 3, and a zero value matches no member.
  /// </summary>
  public enum DataSetType
  {
    Ir = 1,
    Dr,
    Config,
    /// <summary>A scan of a payload whose length is not known beforehand.</summary>
    PayloadScan,

    // Names other parts use for the values above
    Channel1 = Ir,
    Channel2 = Dr,
  }

  /// <summary>
  /// Field sizes in the adapter's on-board storage. EepromAddress derives its offsets from these,
  /// so changing one moves every field after it.
  /// </summary>
  public static class Eeprom
  {
    public const uint NameBytes = 64;
    public const uint SerialNumberSize = 10;
    public const uint PcbSerialNumberBytes = 32;
    public const uint AuthCodeSize = 24;
    public const int AuthCodeCount = 20;
  }

  /// <summary>
  /// The underlying type is uint because the failure codes have the top bit set and exceed
  /// int.MaxValue.
  /// </summary>
  public enum ErrorCode : uint
  {
    Success = 0,
    Pending = 1,
    IoGeneral = 0x8004B000,
    BrokenChain = 0x8004B001,
    IoCancelled = 0x8004B002,
    Unplugged = 0x8004B003,
    InvalidIoctl = 0x8004B004,
    /// <summary>The data read back was not what the chain should return (e.g. the magic byte).</summary>
    ReadUnexpectedData = 0x8004B005,

    // Names other parts use for the values above
    None = Success,
    Ok = Success,
    OK = Success,
    NoJtagActivity = BrokenChain,
  }

  public enum FrequencyReadTimePeriod
  {
    //The order of these is significant, must be contigious and strictly ascending
    Ms_1 = 0,
    Ms_10,
    Ms_50,
    Ms_100,
    Ms_500,
    S_1,
    S_5,
    S_10,
  }

  public enum JtagState
  {
    /// <summary>
    /// Null takes 0 so that an unset state is not mistaken for Test-Logic-Reset.
    /// </summary>
    Null = 0,
    [MELMELIA.Common.EnumString("Test-Logic-Reset")]
    Reset,
    [MELMELIA.Common.EnumString("Run-Test/Idle")]
    Idle,
    [MELMELIA.Common.EnumString("Select-DR-Scan")]
    DrSelect,
    [MELMELIA.Common.EnumString("Capture-DR")]
    DrCapture,
    [MELMELIA.Common.EnumString("Shift-DR")]
    DrShift,
    [MELMELIA.Common.EnumString("Exit1-DR")]
    DrExit1,
    [MELMELIA.Common.EnumString("Pause-DR")]
    DrPause,
    [MELMELIA.Common.EnumString("Exit2-DR")]
    DrExit2,
    [MELMELIA.Common.EnumString("Update-DR")]
    DrUpdate,
    [MELMELIA.Common.EnumString("Select-IR-Scan")]
    IrSelect,
    [MELMELIA.Common.EnumString("Capture-IR")]
    IrCapture,
    [MELMELIA.Common.EnumString("Shift-IR")]
    IrShift,
    [MELMELIA.Common.EnumString("Exit1-IR")]
    IrExit1,
    [MELMELIA.Common.EnumString("Pause-IR")]
    IrPause,
    [MELMELIA.Common.EnumString("Exit2-IR")]
    IrExit2,
    [MELMELIA.Common.EnumString("Update-IR")]
    IrUpdate,
    /// <summary>
    /// Count follows IrUpdate (16), so it is 17 and includes Null.
    /// </summary>
    Count,

    // Names other parts use for the values above
    Unknown = Null,
    [MELMELIA.Common.EnumString("Update-IR")]
    IRUpdate = IrUpdate,
    [MELMELIA.Common.EnumString("Run-Test/Idle")]
    IdleHoldDr = Idle,
    [MELMELIA.Common.EnumString("Run-Test/Idle")]
    RTI = Idle,
    [MELMELIA.Common.EnumString("Test-Logic-Reset")]
    TLR = Reset,
    [MELMELIA.Common.EnumString("Shift-IR")]
    ShiftIR = IrShift,
    [MELMELIA.Common.EnumString("Shift-DR")]
    ShiftDR = DrShift,
    n_a = Null,
  }

  public enum LedState
  {
    Off = 0,
    FlashSlow = 1,
    FlashFast = 2,
    On = 3,
    // The applications' name for the slow flash that shows a result.
    Blinking = FlashSlow
  }

  public enum MessageType
  {
    Error = 0,
    Warning = 1,
    Info = 2
  }

  public enum ScanDataOptions : byte
  {
    /// <summary>
    /// Return all the scan data available
    /// </summary>
    All = 0,
    /// <summary>
    /// Do not return scan data but show total length
    /// </summary>
    None = 1,
    /// <summary>
    /// Check if the chain is broken (don't return scan data)
    /// </summary>
    CheckBrokenChain = 2,
    /// <summary>Return the scan data and check the chain with it</summary>
    LoadHardware = 3
  }

  /// <summary>
  /// Represents a delegate that XJLink will call once for each scan it encounters when asked to scan the on-board chain.
  /// </summary>
  /// <param name="sender">The sender object of each ScanEventArgs.</param>
  /// <param name="e">The result of encountering a scan.</param>
  public delegate void ScanEventHandler(object sender, ScanEventArgs e);

  /// <summary>
  /// outSize and inSize pair with outData and inData. The buffers are raw pointers, so they must
  /// stay valid and fixed for the whole call.
  /// </summary>
  public unsafe delegate void SimIoDelegate(uint outSize, byte* outData, uint inSize, byte* inData);

  /// <summary>
  /// Flag values: combine them with bitwise OR to trace several kinds of I/O at once.
  /// </summary>
  [System.FlagsAttribute()]
  public enum TraceIoFlags
  {
    None = 0,
    FpgaProgramming = 1,
    Pinmap = 2,
    Pio = 4,
    JtagData = 8
  }

  [System.FlagsAttribute()]
  public enum XJLinkCapabilities
  {
    None = 0,
    HasButton = 1,
    HasLeds = 2,
    HasPowerPin1 = 4,
    HasPowerPin11 = 8,
    HasPermanentLoopback = 16
  }

  public enum XJLinkType
  {
    /// <summary>
    /// Unknown is -1 so that 0 stays XJLink1.
    /// </summary>
    Unknown = -1,
    XJLink1 = 0,
    XJLink2Usb = 1,
    XJLink2Pxi = 2,
    XJLink2_2pt0 = 3,
    Xj3Jx2 = 4,
    JtagUltraTwo = 5,

    // Names other parts use for the values above
    XJLINK1 = XJLink1,
    V1 = XJLink1,
    XJLink = XJLink1,
    XJLink2 = XJLink2Usb,
    XJLink2_Pxi = XJLink2Pxi,
  }
}
