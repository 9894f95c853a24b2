/*
 * Reads and edits a config string of '|'-separated name=value items, where names match
 * case-insensitively and the first match wins. GetParamValue underlies every lookup. SetParamValue
 * and RemoveParam use it to find the current item, then rewrite the string with a regular
 * expression built from the escaped name=value text. The GetOrSetParam overloads turn typed values
 * into text (True/False, decimal integers) and send a Load or Save request through these
 * primitives. It also maps result types to display names, lists the enabled analyses and converts
 * dates to and from universal sortable text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
  public static class Utils
  {
    /// <summary>
    /// A value of a single space counts as blank, just like an empty value, in both
    /// NeedToSetParamValue and IsParamValueNotEmpty.
    /// </summary>
    private const string EmptyParamValue = " ";
    private const string ResultOp = "Operating Point";
    private const string ResultDc = "DC Sweep";
    private const string ResultTran = "Transient Analysis";
    private const string ResultAc = "AC Analysis";

    /// <summary>
    /// Returns true when the name is present even with no '=' or nothing after it, and paramValue
    /// is then empty; in "A=1|B|C=", both B and C are found with an empty value. A null or empty
    /// config returns false.
    /// </summary>
    public static bool GetParamValue(string config, string paramName, out string paramValue)
    {
      paramValue = string.Empty;
      if (string.IsNullOrEmpty(config))
      {
        return false;
      }

      string[] collection = config.Split('|');
      foreach (string item in collection)
      {
        int pos = item.IndexOf('=');
        string curParam = pos != -1 ? item.Substring(0, pos) : item;
        if (string.Equals(curParam, paramName, StringComparison.OrdinalIgnoreCase))
        {
          paramValue = pos != -1 && pos < item.Length - 1 ? item.Substring(pos + 1) : string.Empty;
          return true;
        }
      }
      return false;
    }

    public static void SetParamValue(ref string config, string paramName, string paramValue)
    {
      string currentValue;
      if (GetParamValue(config, paramName, out currentValue))
      {
        string originalParam = paramName + "=" + currentValue;
        // Escaping lets old values that contain characters such as '.' or '(' match literally. The
        // \b anchor stops "B=1" from matching inside "AB=1", and every occurrence is replaced,
        // ignoring case.
        originalParam = Regex.Replace(originalParam, "[-\\/\\\\^$*+?.()|[\\]{}]", "\\$&");
        config = Regex.Replace(config, "\\b" + originalParam, paramName + "=" + paramValue, RegexOptions.IgnoreCase);
      }
      else
      {
        DXP.Utils.SetParamterValue(ref config, paramName, paramValue);
      }
    }

    /// <summary>
    /// On load, the setter runs only when the stored text is non-blank and differs from paramValue,
    /// so missing keys keep the model's value. On save, the text is written. Other saveLoadType
    /// values do nothing.
    /// </summary>
    public static void GetOrSetParam(ref string config, string paramName, string paramValue, Action<string> setter, ParamSaveLoadType saveLoadType)
    {
      switch (saveLoadType)
      {
        case ParamSaveLoadType.Load:
          string newValue;
          GetParamValue(config, paramName, out newValue);
          if (NeedToSetParamValue(paramValue, newValue))
          {
            setter(newValue);
          }
          break;
        case ParamSaveLoadType.Save:
          SetParamValue(ref config, paramName, paramValue);
          break;
      }
    }

    private static bool NeedToSetParamValue(string curValue, string newValue)
    {
      return !string.IsNullOrEmpty(newValue) && !string.Equals(newValue, EmptyParamValue) && !string.Equals(newValue, curValue);
    }

    public static bool ParamExists(string config, string paramName)
    {
      string paramValue;
      return GetParamValue(config, paramName, out paramValue);
    }

    public static bool IsParamValueNotEmpty(string config, string paramName)
    {
      string paramValue;
      return GetParamValue(config, paramName, out paramValue) && !string.IsNullOrEmpty(paramValue) && !string.Equals(paramValue, EmptyParamValue);
    }

    /// <summary>
    /// Stored as True/False. On load, any text other than a case-insensitive "true" sets false, so
    /// "yes" gives false.
    /// </summary>
    public static void GetOrSetParam(ref string config, string paramName, bool paramValue, Action<bool> setter, ParamSaveLoadType saveLoadType)
    {
      GetOrSetParam(ref config, paramName, BoolToString(paramValue), x => setter(StringToBool(x)), saveLoadType);
    }

    /// <summary>
    /// On load, text that is not a valid int is ignored.
    /// </summary>
    public static void GetOrSetParam(ref string config, string paramName, int paramValue, Action<int> setter, ParamSaveLoadType saveLoadType)
    {
      GetOrSetParam(ref config, paramName, paramValue.ToString(), x =>
      {
        int value;
        if (int.TryParse(x, out value))
        {
          setter(value);
        }
      }, saveLoadType);
    }

    private static string BoolToString(bool value)
    {
      return value ? "True" : "False";
    }

    private static bool StringToBool(string value)
    {
      return string.Equals(value, "True", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns whether the name was found; ClearSweepParameters depends on the false result to end
    /// its loop.
    /// </summary>
    public static bool RemoveParam(ref string config, string paramName)
    {
      string paramValue;
      if (GetParamValue(config, paramName, out paramValue))
      {
        string originalParam = paramName + "=" + paramValue;
        originalParam = Regex.Replace(originalParam, "[-\\/\\\\^$*+?.()|[\\]{}]", "\\$&");
        // The first pattern removes a key that has a preceding '|'. The second removes a key at
        // the start of the string. The third removes a key that is the whole string.
        config = Regex.Replace(config, "\\|" + originalParam, string.Empty, RegexOptions.IgnoreCase);
        config = Regex.Replace(config, "^" + originalParam + "\\|", string.Empty, RegexOptions.IgnoreCase);
        config = Regex.Replace(config, "^" + originalParam + "$", string.Empty, RegexOptions.IgnoreCase);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the first enum value, in Enum.GetValues order, whose mapped string equals value
    /// exactly and case-sensitively, or defValue if none does. When several values map to the same
    /// string, the first in that order wins.
    /// </summary>
    public static T GetEnumValueFromString<T>(string value, T defValue, Func<T, string> getValueStringFunction) where T : IConvertible
    {
      foreach (var valueType in Enum.GetValues(typeof(T)).Cast<T>())
      {
        if (getValueStringFunction(valueType).Equals(value))
        {
          return valueType;
        }
      }
      return defValue;
    }

    public static string GetResultNameByType(SimulationResultType resultType)
    {
      switch (resultType)
      {
        case SimulationResultType.OperationPoint:
          return ResultOp;

        case SimulationResultType.DCSweep:
          return ResultDc;

        case SimulationResultType.Transient:
          return ResultTran;

        case SimulationResultType.ACSweep:
          return ResultAc;

        default:
          return string.Empty;
      }
    }

    public static SimulationResultType GetResultTypeByName(string resultName)
    {
      // Unknown names fall back to OperationPoint.
      return GetEnumValueFromString(resultName, SimulationResultType.OperationPoint, GetResultNameByType);
    }

    public static List<SimulationResultType> GetSimulationTypesFromConfig(string config)
    {
      var results = new List<SimulationResultType>();
      // The list order is always OP, DC, AC, Transient, whatever order the keys have in the
      // string. Each analysis is included only when its value is a case-insensitive "True".
      if (AnalysisEnabled(config, "OP_Analysis"))
      {
        results.Add(SimulationResultType.OperationPoint);
      }
      if (AnalysisEnabled(config, "DC_Analysis"))
      {
        results.Add(SimulationResultType.DCSweep);
      }
      if (AnalysisEnabled(config, "AC_Analysis"))
      {
        results.Add(SimulationResultType.ACSweep);
      }
      if (AnalysisEnabled(config, "TRAN_Analysis"))
      {
        results.Add(SimulationResultType.Transient);
      }
      return results;
    }

    public static bool AnalysisEnabled(string config, string analysis)
    {
      string analysisEnabled;
      return GetParamValue(config, analysis, out analysisEnabled) && string.Equals(analysisEnabled, "True", StringComparison.OrdinalIgnoreCase);
    }

    public static string DateToString(DateTimeOffset date)
    {
      return date.ToString("u", CultureInfo.InvariantCulture);
    }

    public static DateTimeOffset DateFromString(string value)
    {
      DateTimeOffset date;
      // Text that does not follow the "u" pattern yields the current local time instead of an
      // error. Parsed text without an offset is taken as UTC.
      return DateTimeOffset.TryParseExact(value, "u", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date) ? date : DateTimeOffset.Now;
    }
  }
}
