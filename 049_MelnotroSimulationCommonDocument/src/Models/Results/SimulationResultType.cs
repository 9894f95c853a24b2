namespace Melnotro.Simulation.Common.DocumentViews.Models.Results
{
  /// <summary>
  /// None means there is no result yet.
  /// </summary>
  public enum SimulationResultType
  {
    None,
    OperationPoint,
    DCSweep,
    Transient,
    ACSweep,
    // Name the callers use for "no result yet".
    Unknown = None
  }
}
