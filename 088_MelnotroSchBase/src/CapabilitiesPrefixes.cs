namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Capabilities prefixes
  /// </summary>
  public static class CapabilitiesPrefixes
  {
    /// <summary>
    /// Configurator capability prefix
    /// </summary>
    public const string Configurator = "Configurator:";

    /// <summary>
    /// Toolchain capability prefix
    /// </summary>
    public const string Toolchain = "Toolchain:";
  }
}
