namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Pin parameters names
  /// </summary>
  public static class PinParametersNames
  {
    /// <summary>
    /// External net name
    /// Only available for ports
    /// </summary>
    public const string ExternalNetName = "ExternalNetName";
  }
}
