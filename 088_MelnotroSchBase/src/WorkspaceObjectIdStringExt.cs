namespace Melnotro.Sch.Base
{
  /// <summary>
  /// String representation of workspace object id
  /// </summary>
  public static class WorkspaceObjectIdStringExt
  {
    /// <summary>
    /// String representation of no erc marker
    /// </summary>
    public const string NoErc = "No ERC";

    /// <summary>
    /// String representation of harness entry
    /// </summary>
    public const string HarnessEntry = "Harness Entry";
  }
}
