/*
 * Holds transient analysis settings: start, stop and step times as unparsed strings, the UIC and
 * Furier flags, output expressions in a get-only list, a fundamental frequency string and a
 * harmonic count that defaults to 0.
 */
using System.Collections.Generic;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Transient
{
  public class Transient
  {
    public Transient() {
      OutputExpressions = new List<OutputExpression>();
    }

    public string StartTime { get; set; }

    public string StopTime { get; set; }

    public string Step { get; set; }

    public bool UIC { get; set; }

    public List<OutputExpression> OutputExpressions { get; }


    public bool Furier { get; set; }

    public string FundamentalFrequency { get; set; }

    public int NumberOfHarmonics { get; set; }
  }
}
