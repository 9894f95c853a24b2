namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Component implementation model types
  /// </summary>
  public static class ComponentImplementationModelsTypes
  {
    /// <summary>
    /// Symbol
    /// SchLib item
    /// </summary>
    public const string Symbol = "SCHLIB";

    /// <summary>
    /// Footprint
    /// PcbLib item
    /// </summary>
    public const string Footprint = "PCBLIB";

    /// <summary>
    /// Simulation model
    /// Sim item
    /// </summary>
    public const string SimulationModel = "SIM";

    /// <summary>
    /// 3D PCB model
    /// PCB3DLib item
    /// </summary>
    public const string Pcb3DModel = "PCB3DLib";

    /// <summary>
    /// P-CAD footprint
    /// PcadLib footprint
    /// </summary>
    public const string PcadModel = "PCADLib";

    /// <summary>
    /// Datasheet
    /// </summary>
    public const string Datasheet = "Datasheet";

    /// <summary>
    /// Signal integrity model
    /// SignalIntegrity item
    /// </summary>
    public const string SignalIntegrity = "SI";

    /// <summary>
    /// Schematic item
    /// Sch item
    /// </summary>
    public const string Schematic = "SCH";

    /// <summary>
    /// Vhdl model
    /// </summary>
    public const string Vhdl = "VHDL";
  }
}
