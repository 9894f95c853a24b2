/*
 * Groups the four analysis sub-models (operating point, DC sweep, transient, AC sweep) with three
 * sweep flags and exposes them as a simulation step.
 */
using System.ComponentModel.DataAnnotations;

using global::Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep;
using global::Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using global::Melnotro.Simulation.Common.DocumentViews.Models.Analysis.OperationPoint;
using global::Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Transient;
using global::Melnotro.Simulation.Common.DocumentViews.Properties;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis
{
  public class AnalysisSetupModel : ISimulationStep
  {
    /// <summary>
    /// Stores the references passed in without null checks, and the getters return these same
    /// objects, so edits through them change the caller's instances.
    /// </summary>
    public AnalysisSetupModel(OperationPoint.OperationPoint operationPoint, DCSweep.DCSweep dcsweep, Transient.Transient transient, ACSweep.ACSweep acsweep) {
      OperationPoint = operationPoint;
      DcSweep = dcsweep;
      Transient = transient;
      AcSweep = acsweep;
    }

    #region ISimulationStep Interface
    /// <summary>
    /// The name is read from the resource class on each get.
    /// </summary>
    public string StepName { get { return Resources.AnalysisStep_Name; } }

    /// <summary>
    /// Reports Unknown whatever the contained settings hold.
    /// </summary>
    public StepStatus StepStatus { get { return StepStatus.Unknown; } }
    #endregion


    public bool TempSweep { get; set; }

    public bool Sweep { get; set; }

    public bool MonteCarlo { get; set; }

    public OperationPoint.OperationPoint OperationPoint { get; }

    public DCSweep.DCSweep DcSweep { get; }

    public Transient.Transient Transient { get; }

    
    public ACSweep.ACSweep AcSweep { get; }
  }
}
