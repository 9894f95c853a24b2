namespace Melnotro.Sch.Base
{
  /// <summary>
  /// SignalsCreator indices
  /// </summary>
  public static class SignalsCreatorIndices
  {
    /// <summary>
    /// Bus creation index value
    /// </summary>
    public const int BusSignalCreationIndex = -1;

    /// <summary>
    /// Wide creation index value
    /// </summary>
    public const int WideSignalCreationIndex = -2;
  }
}
