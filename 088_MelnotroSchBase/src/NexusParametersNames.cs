namespace Melnotro.Sch.Base
{
  /// <summary>
  /// NEXUS parameter names
  /// </summary>
  public static class NexusParametersNames
  {
    /// <summary>
    /// NEXUS JTAG connector
    /// </summary>
    public const string Connector = "NEXUS_JTAG_CONNECTOR";

    /// <summary>
    /// NEXUS core
    /// </summary>
    public const string Core = "NEXUS_CORE";

    /// <summary>
    /// NEXUS device
    /// </summary>
    public const string Device = "NEXUS_JTAG_DEVICE";

    /// <summary>
    /// NEXUS FPGA
    /// </summary>
    public const string Fpga = "NEXUS_FPGA_DEVICE";

    /// <summary>
    /// NEXUS index
    /// </summary>
    public const string Index = "NEXUS_JTAG_INDEX";

    /// <summary>
    /// NEXUS order
    /// </summary>
    public const string Order = "NEXUS_JTAG_ORDER";

    /// <summary>
    /// NEXUS PC interface
    /// </summary>
    public const string PcInterface = "NEXUS_PC_INTERFACE";
  }
}
