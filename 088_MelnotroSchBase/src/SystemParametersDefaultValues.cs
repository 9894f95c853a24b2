namespace Melnotro.Sch.Base
{
  /// <summary>
  /// System parameters default values
  /// </summary>
  public static class SystemParametersDefaultValues
  {
    /// <summary>
    /// Variant name default value
    /// </summary>
    public const string VariantNameDefaultValue = "[No Variations]";
  }
}
