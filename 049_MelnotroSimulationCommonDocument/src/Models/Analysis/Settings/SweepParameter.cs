/*
 * Extends the shared sweep parameter base with a spacing type and a Values string; the constructor
 * leaves Values null.
 */
using DCSweep = global::Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings
{
  public class SweepParameter : DCSweep.SweepParameterBase
  {
    public SweepParameter(string name, string from, string to, string step, SweepType type) 
      : base(name, from, to, step) {
      Type = type;
    }


    public SweepType Type { get; set; }

    public string Values { get; set; }
  }
}
