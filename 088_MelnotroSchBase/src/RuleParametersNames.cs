namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Rule parameters names
  /// </summary>
  public static class RuleParametersNames
  {
    /// <summary>
    /// Class names
    /// Only available for design rule
    /// </summary>
    public const string ClassNames = "ClassNames";

    /// <summary>
    /// Comment
    /// Only available for room space
    /// </summary>
    public const string Comment = "Comment";

    /// <summary>
    /// Enabled
    /// Only available for room space
    /// </summary>
    public const string Enabled = "Enabled";

    /// <summary>
    /// Keepout
    /// Only available for component and room space
    /// </summary>
    public const string Keepout = "Keepout";

    /// <summary>
    /// Layer
    /// Only available for keepout room space
    /// </summary>
    public const string Layer = "Layer";

    /// <summary>
    /// Locked
    /// Only available for room space
    /// </summary>
    public const string Locked = "Locked";

    /// <summary>
    /// Name
    /// Not available for design rule
    /// </summary>
    public const string Name = "Name";

    /// <summary>
    /// PCB type
    /// </summary>
    public const string PcbType = "PcbType";

    /// <summary>
    /// Polygon outline
    /// Only available for room space
    /// </summary>
    public const string PolygonOutline = "PolygonOutline";

    /// <summary>
    /// Priority
    /// Only available for room space
    /// </summary>
    public const string Priority = "Priority";

    /// <summary>
    /// Rule kind
    /// </summary>
    public const string RuleKind = "RuleKind";

    /// <summary>
    /// Selection
    /// Only available for room space
    /// </summary>
    public const string Selection = "Selection";

    /// <summary>
    /// Teardrop
    /// Only available for design rule
    /// </summary>
    public const string TearDrop = "TearDrop";

    /// <summary>
    /// Tenting
    /// Only available for design rule
    /// </summary>
    public const string Tenting = "Tenting";

    /// <summary>
    /// Test point bottom
    /// Only available for design rule
    /// </summary>
    public const string TestPointBottom = "TestPoint_Bottom";

    /// <summary>
    /// Test point top
    /// Only available for design rule
    /// </summary>
    public const string TestPointTop = "TestPoint_Top";

    /// <summary>
    /// Union index
    /// Only available for room space
    /// </summary>
    public const string UnionIndex = "UnionIndex";

    /// <summary>
    /// Unit
    /// Only available for component room space
    /// </summary>
    public const string Unit = "Unit";

    /// <summary>
    /// User routed
    /// Only available for component room
    /// </summary>
    public const string UserRouted = "UserRouted";
  }
}
