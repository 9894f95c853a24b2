/*
 * Models the settings of an AC frequency sweep: start and end frequency as unparsed strings, a
 * point count, a spacing type, output expressions and optional noise analysis settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using global::Melnotro.Simulation.Common.DocumentViews.Properties;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep
{
  public enum ACSweepType
  {
    [Display(Name = "AnalysisStep_ACSweep_Type_Linear", ResourceType = typeof(Resources))]
    Linear,

    [Display(Name = "AnalysisStep_ACSweep_Type_Decade", ResourceType = typeof(Resources))]
    Decade,

    [Display(Name = "AnalysisStep_ACSweep_Type_Octave", ResourceType = typeof(Resources))]
    Octave
  }

  public class ACSweep
  {
    /// <summary>
    /// Only OutputExpressions is get-only, so the list created here stays for the object's life;
    /// callers may replace the two string lists.
    /// </summary>
    public ACSweep() {
      OutputExpressions = new List<OutputExpression>();
      NoiseSources = new List<string>();
      Nodes = new List<string>();
    }

    public string StartFrequency { get; set; }
    public string EndFrequency { get; set; }
    /// <summary>
    /// Defaults to 0, and Type defaults to Linear, the first enum value.
    /// </summary>
    public int Points { get; set; }
    public ACSweepType Type { get; set; }
    public List<OutputExpression> OutputExpressions { get; }

    public bool NoiseAnalysis { get; set; }
    /// <summary>
    /// The selected string and the NoiseSources list are separate properties, and nothing here ties
    /// one to the other.
    /// </summary>
    public string NoiseSource { get; set; }
    public List<string> NoiseSources { get; set; }
    public string OutputNode { get; set; }
    public string RefNode { get; set; }
    public List<string> Nodes { get; set; }
    public int NoisePointsPerSummary { get; set; }
  }
}
