/*
 * Step contract: a display name plus a status, Unknown by default.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models
{
  public enum StepStatus
  {
    Unknown,
    NeedFixes,
    Done
  }

  public interface ISimulationStep
  {
    string StepName { get; }

    StepStatus StepStatus { get; }
  }
}
