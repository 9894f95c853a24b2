/*
 * Maps the sweep and Monte Carlo settings of an AdvancedSettingsModel to and from a config string
 * passed by ref, and ParamSaveLoadType picks the direction. Every field goes through
 * Utils.GetOrSetParam. On load it copies a non-blank stored value into the model through a setter
 * lambda, and on save it writes the model value into the string. Sweep parameters are stored
 * twice: as an indexed list (ParamSweep_Custom…N) and as two fixed slots (…1 and …2) filled from
 * the first two enabled parameters. Loading prefers the indexed list and falls back to the fixed
 * slots. Enum fields are stored as short strings such as LIN or GAUSS.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
  public static class SweepConfig
  {
    #region Temperature sweep

    /// <summary>
    /// Each of the four keys is read or written on its own; on load, a key that is missing or blank
    /// leaves the model property unchanged.
    /// </summary>
    public static void SetTempSweep(ref string config, AdvancedSettingsModel model, ParamSaveLoadType saveLoadType)
    {
      Utils.GetOrSetParam(ref config, "TempSweep_Analysis", model.TempSweep, x => model.TempSweep = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "TempSweep_Start", model.StartTemperature, x => model.StartTemperature = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "TempSweep_Stop", model.StopTemperature, x => model.StopTemperature = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "TempSweep_Step", model.StepTemperature, x => model.StepTemperature = x, saveLoadType);
    }

    #endregion

    #region Parameter sweep

    /// <summary>
    /// The ParamSweep_Analysis flag is handled first. After that, every saveLoadType other than
    /// Load takes the save path, which rebuilds all the parameter keys.
    /// </summary>
    public static void SetParamSweep(ref string config, AdvancedSettingsModel model, ParamSaveLoadType saveLoadType)
    {
      Utils.GetOrSetParam(ref config, "ParamSweep_Analysis", model.Sweep, x => model.Sweep = x, saveLoadType);

      switch (saveLoadType)
      {
        case ParamSaveLoadType.Load:
          LoadSweepParameters(ref config, model);
          break;
        default:
          SaveSweepParameters(ref config, model);
          break;
      }
    }

    /// <summary>
    /// Rebuilds model.Parameters from scratch. Indexed entries are read from index 0 upward, and
    /// the loop ends at the first index whose ParamSweep_CustomParameter key is missing, empty or a
    /// single space. A gap therefore hides every later entry: names at 0, 1 and 3 load only two
    /// parameters.
    /// </summary>
    private static void LoadSweepParameters(ref string config, AdvancedSettingsModel model)
    {
      model.Parameters.Clear();
      var index = 0;
      while (true)
      {
        var paramKey = $"ParamSweep_CustomParameter{index}";
        if (!Utils.IsParamValueNotEmpty(config, paramKey))
        {
          break;
        }
        var first = AddParameter(model);
        SetSweepParameterN(ref config, first, index, ParamSaveLoadType.Load);
        index++;
      }

      // Fallback to the fixed slots. Slot 1 is used only when no indexed entry was loaded. Slot 2
      // is appended whenever the list holds exactly one parameter at this point, whether that one
      // came from an indexed entry or from slot 1.
      if (model.Parameters.Count == 0 && Utils.IsParamValueNotEmpty(config, "ParamSweep_Parameter1"))
      {
        var first = AddParameter(model);
        SetSweepParameterFirst(ref config, first, ParamSaveLoadType.Load);
      }
      if (model.Parameters.Count == 1 && Utils.IsParamValueNotEmpty(config, "ParamSweep_Parameter2"))
      {
        var second = AddParameter(model);
        SetSweepParameterSecond(ref config, second, ParamSaveLoadType.Load);
      }
    }

    private static SweepParameter AddParameter(AdvancedSettingsModel model)
    {
      // Placeholder with empty strings and Linear type. Load setters only overwrite fields whose
      // stored value is non-blank, so keys that are absent keep these defaults.
      var newParam = new SweepParameter(string.Empty, string.Empty, string.Empty, string.Empty, SweepType.Linear);
      model.Parameters.Add(newParam);
      return newParam;
    }

    private static void SaveSweepParameters(ref string config, AdvancedSettingsModel model)
    {
      // Clearing first drops indexed entries beyond the current count. For example, a config
      // holding indices 0 to 2, saved from a model with two parameters, would otherwise keep a
      // stale index 2 that the next load reads back.
      ClearSweepParameters(ref config);

      for (var index = 0; index < model.Parameters.Count; index++)
      {
        SweepParameter param = model.Parameters[index];
        SetSweepParameterN(ref config, param, index, ParamSaveLoadType.Save);
      }

      // The fixed slots take only enabled parameters, in list order. With A disabled and B and C
      // enabled, B goes to slot 1 and C to slot 2. A slot with no enabled parameter keeps the
      // blank values written by ClearSweepParameters.
      var secondaryParameters = model.Parameters.Where(x => x.Enabled).ToList();
      if (secondaryParameters.Count > 0)
      {
        SetSweepParameterFirst(ref config, secondaryParameters[0], ParamSaveLoadType.Save);
      }
      if (secondaryParameters.Count > 1)
      {
        SetSweepParameterSecond(ref config, secondaryParameters[1], ParamSaveLoadType.Save);
      }
    }

    private static void ClearSweepParameters(ref string config)
    {
      // Removal starts at index 0 and stops at the first index with no ParamSweep_CustomEnabled
      // key, because RemoveParam returns false when the key is absent. The other five keys of an
      // index are removed only after its enabled key was found.
      var i = 0;
      while (true)
      {
        if (!Utils.RemoveParam(ref config, "ParamSweep_CustomEnabled" + i))
        {
          break;
        }
        Utils.RemoveParam(ref config, "ParamSweep_CustomParameter" + i);
        Utils.RemoveParam(ref config, "ParamSweep_CustomType" + i);
        Utils.RemoveParam(ref config, "ParamSweep_CustomStart" + i);
        Utils.RemoveParam(ref config, "ParamSweep_CustomStop" + i);
        Utils.RemoveParam(ref config, "ParamSweep_CustomStep" + i);
        ++i;
      }

      // The fixed slots are reset to blanks, LIN and False rather than removed, so these keys stay
      // in the string after a save.
      Utils.SetParamValue(ref config, "ParamSweep_Parameter1", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_Type1", "LIN");
      Utils.SetParamValue(ref config, "ParamSweep_Start1", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_Stop1", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_Step1", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_SweepType1", "False");

      Utils.SetParamValue(ref config, "ParamSweep_SecondaryEnabled", "False");
      Utils.SetParamValue(ref config, "ParamSweep_Parameter2", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_Type2", "LIN");
      Utils.SetParamValue(ref config, "ParamSweep_Start2", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_Stop2", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_Step2", string.Empty);
      Utils.SetParamValue(ref config, "ParamSweep_SweepType2", "False");
    }

    /// <summary>
    /// Reads or writes fixed slot 1, which, unlike slot 2, has no enabled key.
    /// </summary>
    private static void SetSweepParameterFirst(ref string config, SweepParameter param, ParamSaveLoadType saveLoadType)
    {
      if (param == null)
      {
        return;
      }

      Utils.GetOrSetParam(ref config, "ParamSweep_Parameter1", param.Name, x => param.Name = x, saveLoadType);
      // Type is handled before the step key. On load, the type just read decides whether the step
      // key fills Values (List) or Step (any other type).
      Utils.GetOrSetParam(ref config, "ParamSweep_Type1", GetSweepTypeString(param.Type), x => param.Type = GetSweepTypeFromString(x), saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_Start1", param.From, x => param.From = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_Stop1", param.To, x => param.To = x, saveLoadType);

      if (param.Type == SweepType.List)
      {
        Utils.GetOrSetParam(ref config, "ParamSweep_Step1", param.Values, x => param.Values = x, saveLoadType);
      }
      else
      {
        Utils.GetOrSetParam(ref config, "ParamSweep_Step1", param.Step, x => param.Step = x, saveLoadType);
      }

      // On load, the name is cut at its first '[', so "abc[x]" becomes "abc".
      if (saveLoadType == ParamSaveLoadType.Load && param.Name.Contains('['))
      {
        param.Name = param.Name.Substring(0, param.Name.IndexOf('['));
      }
    }

    /// <summary>
    /// Uses the same layout as slot 1, plus ParamSweep_SecondaryEnabled, which carries
    /// param.Enabled on save and sets it on load.
    /// </summary>
    private static void SetSweepParameterSecond(ref string config, SweepParameter param, ParamSaveLoadType saveLoadType)
    {
      if (param == null)
      {
        return;
      }

      Utils.GetOrSetParam(ref config, "ParamSweep_SecondaryEnabled", param.Enabled, x => param.Enabled = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_Parameter2", param.Name, x => param.Name = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_Type2", GetSweepTypeString(param.Type), x => param.Type = GetSweepTypeFromString(x), saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_Start2", param.From, x => param.From = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_Stop2", param.To, x => param.To = x, saveLoadType);

      if (param.Type == SweepType.List)
      {
        Utils.GetOrSetParam(ref config, "ParamSweep_Step2", param.Values, x => param.Values = x, saveLoadType);
      }
      else
      {
        Utils.GetOrSetParam(ref config, "ParamSweep_Step2", param.Step, x => param.Step = x, saveLoadType);
      }

      if (saveLoadType == ParamSaveLoadType.Load && param.Name.Contains('['))
      {
        param.Name = param.Name.Substring(0, param.Name.IndexOf('['));
      }
    }

    /// <summary>
    /// Reads or writes the six keys of indexed entry N. Unlike the fixed slots, it keeps any '['
    /// suffix in the name. ClearSweepParameters and LoadSweepParameters use the same key names with
    /// the same index suffix.
    /// </summary>
    private static void SetSweepParameterN(ref string config, SweepParameter param, int index, ParamSaveLoadType saveLoadType)
    {
      if (param == null)
      {
        return;
      }

      Utils.GetOrSetParam(ref config, "ParamSweep_CustomEnabled" + index, param.Enabled, x => param.Enabled = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_CustomParameter" + index, param.Name, x => param.Name = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_CustomType" + index, GetSweepTypeString(param.Type), x => param.Type = GetSweepTypeFromString(x), saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_CustomStart" + index, param.From, x => param.From = x, saveLoadType);
      Utils.GetOrSetParam(ref config, "ParamSweep_CustomStop" + index, param.To, x => param.To = x, saveLoadType);

      if (param.Type == SweepType.List)
      {
        Utils.GetOrSetParam(ref config, "ParamSweep_CustomStep" + index, param.Values, x => param.Values = x, saveLoadType);
      }
      else
      {
        Utils.GetOrSetParam(ref config, "ParamSweep_CustomStep" + index, param.Step, x => param.Step = x, saveLoadType);
      }
    }

    #endregion

    #region Monte Carlo

    /// <summary>
    /// Handles the Monte Carlo flag, run count, distribution and seed, then all tolerances, because
    /// skipDisabled is false.
    /// </summary>
    public static void SetMonteCarlo(ref string config, AdvancedSettingsModel model, ParamSaveLoadType saveLoadType)
    {
      Utils.GetOrSetParam(ref config, "MonteCarlo_Analysis", model.MonteCarlo, x => model.MonteCarlo = x, saveLoadType);
      // The run count is stored as text; on load, a value that int.TryParse rejects is ignored and
      // NumberOfRuns keeps its current value.
      Utils.GetOrSetParam(ref config, "MonteCarlo_NumberOfRuns", model.NumberOfRuns.ToString(), x =>
      {
        int value;
        if (int.TryParse(x, out value))
        {
          model.NumberOfRuns = value;
        }
      }, saveLoadType);
      Utils.GetOrSetParam(ref config, "MonteCarlo_DistributionType", GetMonteCarloDistributionTypeString(model.Distribution), x => model.Distribution = GetMonteCarloDistributionTypeFromString(x), saveLoadType);
      Utils.GetOrSetParam(ref config, "MonteCarlo_Seed", model.Seed.ToString(), x =>
      {
        int value;
        if (int.TryParse(x, out value))
        {
          model.Seed = value;
        }
      }, saveLoadType);
      SetMonteCarloTolerances(ref config, model, false, saveLoadType);
    }

    /// <summary>
    /// Only two keys exist: one for Resistors and one shared by every other tolerance type.
    /// Tolerances of the same kind therefore share a key, so on save the last one in the list wins
    /// and on load each one receives the same value. With skipDisabled true, disabled tolerances
    /// are neither written nor read.
    /// </summary>
    public static void SetMonteCarloTolerances(ref string config, AdvancedSettingsModel model, bool skipDisabled, ParamSaveLoadType saveLoadType)
    {
      foreach (ToleranceParameter tolerance in model.Tolerances)
      {
        if (skipDisabled && !tolerance.Enabled)
        {
          continue;
        }

        switch (tolerance.Type)
        {
          case ToleranceParameterType.Resistors:
            Utils.GetOrSetParam(ref config, "MonteCarlo_ResistorTolerance", tolerance.Value.ToString(), x =>
            {
              RelativePercentValue value;
              // A saved value whose text does not parse as a percentage is ignored.
              if (RelativePercentValue.TryParse(x, out value))
              {
                tolerance.Value = value;
              }
            }, saveLoadType);
            break;
          default:
            Utils.GetOrSetParam(ref config, "MonteCarlo_CapacitorTolerance", tolerance.Value.ToString(), x =>
            {
              RelativePercentValue value;
              if (RelativePercentValue.TryParse(x, out value))
              {
                tolerance.Value = value;
              }
            }, saveLoadType);
            break;
        }
      }
    }

    /// <summary>
    /// Any value other than Gauss and Worst, including Uniform, is written as UNIFORM.
    /// </summary>
    private static string GetMonteCarloDistributionTypeString(MonteCarloDistributionType distributionType)
    {
      switch (distributionType)
      {
        case MonteCarloDistributionType.Gauss:
          return "GAUSS";
        case MonteCarloDistributionType.Worst:
          return "WORST";
        default:
          return "UNIFORM";
      }
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "gauss" or any unknown string loads as Uniform.
    /// </summary>
    private static MonteCarloDistributionType GetMonteCarloDistributionTypeFromString(string distributionType)
    {
      return Utils.GetEnumValueFromString(distributionType, MonteCarloDistributionType.Uniform, GetMonteCarloDistributionTypeString);
    }

    #endregion

    /// <summary>
    /// Linear, and any type not listed here, is written as LIN.
    /// </summary>
    private static string GetSweepTypeString(SweepType sweepType)
    {
      switch (sweepType)
      {
        case SweepType.Decade:
          return "DEC";
        case SweepType.Octave:
          return "OCT";
        case SweepType.List:
          return "LIST";
        default:
          return "LIN";
      }
    }

    /// <summary>
    /// Text that is unrecognised or cased differently, such as "dec", falls back to Linear.
    /// </summary>
    private static SweepType GetSweepTypeFromString(string sweepType)
    {
      return Utils.GetEnumValueFromString(sweepType, SweepType.Linear, GetSweepTypeString);
    }
  }
}
