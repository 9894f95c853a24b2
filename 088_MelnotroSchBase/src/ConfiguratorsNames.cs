namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Configurators names
  /// </summary>
  public static class ConfiguratorsNames
  {
    /// <summary>
    /// WB_ASP configurator name
    /// </summary>
    public const string WbAsp = "WB_ASP";
  }
}
