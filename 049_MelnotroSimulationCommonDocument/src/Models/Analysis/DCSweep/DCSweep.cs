/*
 * Holds DC sweep parameters, output expressions and the names offered as sweep parameters, all in
 * get-only lists created by the constructor.
 */
using System.Collections.Generic;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep
{
  public class DCSweep
  {
    public DCSweep() {
      Parameters = new List<DCSweepParameter>();
      OutputExpressions = new List<OutputExpression>();

      AvailableParameters = new List<string>();
    }

    public List<string> AvailableParameters { get; }

    public List<DCSweepParameter> Parameters { get; }

    public List<OutputExpression> OutputExpressions { get; }
  }
}
