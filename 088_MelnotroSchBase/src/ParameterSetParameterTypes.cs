namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Parameter types of the Parameter set
  /// </summary>
  public static class ParameterSetParameterTypes
  {
    /// <summary>
    /// Rule
    /// </summary>
    public const string Rule = "Rule";

    /// <summary>
    /// Net class name
    /// </summary>
    public const string NetClass = "ClassName";
  }
}
