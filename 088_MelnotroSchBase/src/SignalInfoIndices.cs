namespace Melnotro.Sch.Base
{
  /// <summary>
  /// SignalInfo indices
  /// </summary>
  public static class SignalInfoIndices
  {
    /// <summary>
    /// No bus subsignal index value
    /// </summary>
    public const int NoBusSignalSubSignalIndex = -1;
  }
}
