namespace Melnotro.Sch.Base
{
  /// <summary>
  /// String representation of net classes types
  /// </summary>
  public static class NetClassesTypesStrings
  {
    /// <summary>
    /// Net class
    /// </summary>
    public const string NetClass = "Net Class";

    /// <summary>
    /// Differential pair net class
    /// </summary>
    public const string DifferentialPairNetClass = "Diff. Pair Net Class";
  }
}
