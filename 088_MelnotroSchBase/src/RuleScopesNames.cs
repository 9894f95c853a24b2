namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Rule scopes names
  /// </summary>
  public static class RuleScopesNames
  {
    /// <summary>
    /// All
    /// Only applicable to testpoint design rule
    /// </summary>
    public const string All = "All";

    /// <summary>
    /// Has pad
    /// Only applicable to testpoint design rule
    /// </summary>
    public const string HasPad = "HasPad";

    /// <summary>
    /// In component
    /// </summary>
    public const string InComponent = "InComponent";

    /// <summary>
    /// In component class
    /// </summary>
    public const string InComponentClass = "InComponentClass";

    /// <summary>
    /// In differential pair class
    /// Only applicable to net room space
    /// </summary>
    public const string InDifferentialPairClass = "InDifferentialPairClass";

    /// <summary>
    /// In net
    /// </summary>
    public const string InNet = "InNet";

    /// <summary>
    /// In net class
    /// </summary>
    public const string InNetClass = "InNetClass";
  }
}
