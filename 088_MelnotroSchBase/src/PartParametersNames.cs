namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Part parameters names
  /// </summary>
  public static class PartParametersNames
  {
    /// <summary>
    /// Comment
    /// </summary>
    public const string Comment = "Comment";

    /// <summary>
    /// Component kind
    /// </summary>
    public const string ComponentKind = "Component Kind";

    /// <summary>
    /// Database table name
    /// </summary>
    public const string DatabaseTableName = "Database Table Name";

    /// <summary>
    /// Description
    /// </summary>
    public const string Description = "Description";

    /// <summary>
    /// Designator
    /// </summary>
    public const string Designator = "Designator";

    /// <summary>
    /// Footprint
    /// </summary>
    public const string Footprint = "Footprint";

    /// <summary>
    /// Ibis model
    /// </summary>
    public const string IbisModel = "Ibis Model";

    /// <summary>
    /// Library name
    /// </summary>
    public const string LibraryName = "Library Name";

    /// <summary>
    /// Library reference
    /// </summary>
    public const string LibraryReference = "Library Reference";

    /// <summary>
    /// PCB 3D
    /// </summary>
    public const string Pcb3D = "PCB3D";

    /// <summary>
    /// Pin info
    /// </summary>
    public const string PinInfo = "Pin Info";

    /// <summary>
    /// Rule
    /// </summary>
    public const string Rule = "Rule";

    /// <summary>
    /// Signal integrity
    /// </summary>
    public const string SignalIntegrity = "Signal Integrity";

    /// <summary>
    /// Simulation
    /// </summary>
    public const string Simulation = "Simulation";
  }
}
