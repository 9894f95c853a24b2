/*
 * Holds the advanced analysis settings in four groups: temperature and parameter sweeps,
 * Monte-Carlo runs with per-type tolerances, global name/value parameters, and simulator options
 * with the integration method and supply nets. Most enums carry Display attributes whose names are
 * resource keys looked up in the Resources class; AdvancedSettingsOpenMode carries none. Values
 * such as temperatures stay as strings and are not parsed here.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Melnotro.Data.Dimensional;
using global::Melnotro.Simulation.Common.DocumentViews.Properties;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings
{
  /// <summary>
  /// Unlike ACSweepType, this enum has a fourth value, List.
  /// </summary>
  public enum SweepType
  {
    [Display(Name = "AnalysisStep_Settings_SweepType_Linear", ResourceType = typeof(Resources))]
    Linear,

    [Display(Name = "AnalysisStep_Settings_SweepType_Decade", ResourceType = typeof(Resources))]
    Decade,

    [Display(Name = "AnalysisStep_Settings_SweepType_Octave", ResourceType = typeof(Resources))]
    Octave,

    [Display(Name = "AnalysisStep_Settings_SweepType_List", ResourceType = typeof(Resources))]
    List
  }

  public enum MonteCarloDistributionType
  {
    [Display(Name = "AnalysisStep_Settings_MonteCarlo_Distr_Uniform", ResourceType = typeof(Resources))]
    Uniform,

    [Display(Name = "AnalysisStep_Settings_MonteCarlo_Distr_Gauss", ResourceType = typeof(Resources))]
    Gauss,

    [Display(Name = "AnalysisStep_Settings_MonteCarlo_Distr_Worst", ResourceType = typeof(Resources))]
    Worst
  }


  public enum IntegrationMethodType
  {
    [Display(Name = "AnalysisStep_Settings_Advanced_IntMethod_Trapezoidal", ResourceType = typeof(Resources))]
    Trapezoidal,

    [Display(Name = "AnalysisStep_Settings_Advanced_IntMethod_Gear2", ResourceType = typeof(Resources))]
    Gear2,

    [Display(Name = "AnalysisStep_Settings_Advanced_IntMethod_Gear3", ResourceType = typeof(Resources))]
    Gear3,

    [Display(Name = "AnalysisStep_Settings_Advanced_IntMethod_Gear4", ResourceType = typeof(Resources))]
    Gear4,

    [Display(Name = "AnalysisStep_Settings_Advanced_IntMethod_Gear5", ResourceType = typeof(Resources))]
    Gear5,

    [Display(Name = "AnalysisStep_Settings_Advanced_IntMethod_Gear6", ResourceType = typeof(Resources))]
    Gear6
  }


  /// <summary>
  /// A plain enum without Display attributes, so it has no resource-keyed names.
  /// </summary>
  public enum AdvancedSettingsOpenMode
  {
    General,
    GlobalParameters,
    Advanced
  }


  public enum ToleranceParameterType
  {
    [Display(Name = "AnalysisStep_Settings_MonteCarlo_Tolarance_Resistors", ResourceType = typeof(Resources))]
    Resistors,

    [Display(Name = "AnalysisStep_Settings_MonteCarlo_Tolarance_Capacitors", ResourceType = typeof(Resources))]
    Capacitors
  }


  public class AdvancedSettingsModel
  {
    /// <summary>
    /// Creates all five lists. Parameters, AvailableParameters and Tolerances are get-only and keep
    /// these instances, while GlobalParameters and SpiceOptions can be replaced and may then be
    /// null.
    /// </summary>
    public AdvancedSettingsModel() {
      Parameters = new List<SweepParameter>();
      Tolerances = new List<ToleranceParameter>();
      GlobalParameters = new List<GlobalParameter>();
      SpiceOptions = new List<SpiceOption>();

      AvailableParameters = new List<string>();
    }

    #region Sweep
    public bool TempSweep { get; set; }

    public string StartTemperature { get; set; }

    public string StopTemperature { get; set; }

    public string StepTemperature { get; set; }

    public bool Sweep { get; set; }

    public List<SweepParameter> Parameters { get; }

    public List<string> AvailableParameters { get; }
    #endregion


    #region Monte-Carlo
    public bool MonteCarlo { get; set; }

    /// <summary>
    /// NumberOfRuns and Seed default to 0 and Distribution to Uniform; nothing here checks their
    /// ranges.
    /// </summary>
    public int NumberOfRuns { get; set; }

    public MonteCarloDistributionType Distribution { get; set; }

    public int Seed { get; set; }

    public List<ToleranceParameter> Tolerances { get; }
    #endregion


    #region Global parameters
    public List<GlobalParameter> GlobalParameters { get; set; }
    #endregion


    #region Spice options
    public List<SpiceOption> SpiceOptions { get; set; }

    /// <summary>
    /// Defaults to Trapezoidal, the first enum value.
    /// </summary>
    public IntegrationMethodType IntegrationMethod { get; set; }

    public string SpiceRefNetName { get; set; }

    public string DigitalSupplyVCC { get; set; }

    public string DigitalSupplyVDD { get; set; }
    #endregion

    /// <summary>
    /// Defaults to General, the first value.
    /// </summary>
    public AdvancedSettingsOpenMode OpenMode { get; set; }
  }

  /// <summary>
  /// A new tolerance starts disabled, with Type set to Resistors.
  /// </summary>
  public class ToleranceParameter
  {
    public bool Enabled { get; set; }

    public ToleranceParameterType Type { get; set; }

    public RelativePercentValue Value { get; set; }
  }

  public class GlobalParameter
  {
    public string Name { get; set; }

    public string Value { get; set; }
  }

  /// <summary>
  /// Value is typed object, and nothing here constrains what is stored in it.
  /// </summary>
  public class SpiceOption
  {
    public SpiceOptionInfo Info { get; set; }

    public object Value { get; set; }
  }
}
