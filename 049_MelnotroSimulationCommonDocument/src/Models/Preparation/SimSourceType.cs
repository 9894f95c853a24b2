/*
 * Two source kinds: Voltage (0, the default) and Current (1).
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Preparation
{
  public enum SimSourceType
  {
    Voltage,
    Current
  }
}
