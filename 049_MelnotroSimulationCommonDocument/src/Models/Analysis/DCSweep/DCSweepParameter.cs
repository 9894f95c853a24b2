/*
 * A DC sweep parameter that adds nothing to its base; all four values pass straight through.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep
{
  public class DCSweepParameter : SweepParameterBase
  {
    public DCSweepParameter(string name, string from, string to, string step)
      : base(name, from, to, step)
    { }
  }
}
