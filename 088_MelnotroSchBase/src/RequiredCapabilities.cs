namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Required capabilities
  /// </summary>
  public static class RequiredCapabilities
  {
    /// <summary>
    /// TASKING toolchain name capability
    /// </summary>
    public const string ToolchainName = "TASKING CHC";
  }
}
