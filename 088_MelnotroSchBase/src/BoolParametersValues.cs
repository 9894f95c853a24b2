namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Parameter values of the Boolean type
  /// </summary>
  public static class BoolParametersValues
  {
    /// <summary>
    /// True
    /// </summary>
    public const string True = "True";

    /// <summary>
    /// False
    /// </summary>
    public const string False = "False";
  }
}
