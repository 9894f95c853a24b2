/*
 * The kinds of probe; Voltage is 0, the default, and VoltageDifference is 3.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Preparation
{
  public enum ProbeType
  {
    Voltage,
    Current,
    Power,
    VoltageDifference
  }
}
