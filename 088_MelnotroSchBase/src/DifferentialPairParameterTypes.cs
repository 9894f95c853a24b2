namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Differential pair parameter types
  /// </summary>
  public static class DifferentialPairParameterTypes
  {
    /// <summary>
    /// Differential pair
    /// </summary>
    public const string DifferentialPair = "DifferentialPair";

    /// <summary>
    /// Differential pair net class
    /// </summary>
    public const string DifferentialPairNetClass = "DifferentialPairClassName";
  }
}
