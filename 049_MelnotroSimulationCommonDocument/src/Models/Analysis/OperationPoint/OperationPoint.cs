/*
 * Models operating point analysis settings: which quantities to display, transfer function and
 * pole-zero options, and display rows that pair an element name with a value. The display enum is
 * a bit field, while the pole-zero enums each select a single option.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using global::Melnotro.Simulation.Common.DocumentViews.Properties;


namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.OperationPoint
{
  /// <summary>
  /// Flags values combine: Voltage | Current is 1 + 4 = 5, and None (0) means no bit is set.
  /// </summary>
  [Flags]
  public enum OperationPointDisplayType
  {
    [Display(Name = "AnalysisStep_OperationPoint_Display_None", ResourceType = typeof(Resources))]
    None = 0,

    [Display(Name = "AnalysisStep_OperationPoint_Display_Voltage", ResourceType = typeof(Resources))]
    Voltage = 1 << 0,

    [Display(Name = "AnalysisStep_OperationPoint_Display_Power", ResourceType = typeof(Resources))]
    Power = 1 << 1,

    [Display(Name = "AnalysisStep_OperationPoint_Display_Current", ResourceType = typeof(Resources))]
    Current = 1 << 2,
  }

  /// <summary>
  /// The first value, P, is the default AnalysisType of a new OperationPoint.
  /// </summary>
  public enum OperationPointPoleZeroAnalysisType
  {
    [Display(Name = "AnalysisStep_PoleZeroAnalysisType_Poles", ResourceType = typeof(Resources))]
    P,

    [Display(Name = "AnalysisStep_PoleZeroAnalysisType_Zeros", ResourceType = typeof(Resources))]
    Z,

    [Display(Name = "AnalysisStep_PoleZeroAnalysisType_PolesZeros", ResourceType = typeof(Resources))]
    PZ
  }

  public enum OperationPointPoleZeroTransferFunctionType
  {
    [Display(Name = "AnalysisStep_PoleZeroTransferFunctionType_Vol", ResourceType = typeof(Resources))]
    Vol,

    [Display(Name = "AnalysisStep_PoleZeroTransferFunctionType_Cur", ResourceType = typeof(Resources))]
    Cur
  }

  /// <summary>
  /// An immutable row: the constructor fixes all three values.
  /// </summary>
  public class OperationPointDisplayData
  {
    public OperationPointDisplayData(OperationPointDisplayType type, string elemName, float value) {
      Type = type;
      ElemName = elemName;
      Value = value;
    }

    public OperationPointDisplayType Type { get; }

    public string ElemName { get; }

    public float Value { get; }

    /// <summary>
    /// Returns only the element name, so anything that formats the row through ToString shows the
    /// name without the type or value.
    /// </summary>
    public override string ToString() {
      return ElemName;
    }
  }

  public class OperationPoint
  {
    /// <summary>
    /// Only the two lists are created here; the string settings start as null and DisplayType
    /// starts as None.
    /// </summary>
    public OperationPoint() {
      Sources = new List<string>();
      Nodes = new List<string>();
    }

    public OperationPointDisplayType DisplayType { get; set; }

    public bool TransferFunction { get; set; }

    public string Source { get; set; }

    public List<string> Sources { get; set; }

    public string RefNode { get; set; }

    public List<string> Nodes { get; set; }

    public bool PoleZeroAnalysis { get; set; }

    public string Input { get; set; }

    public string Output { get; set; }

    public string InputRef { get; set; }

    public string OutputRef { get; set; }

    public OperationPointPoleZeroAnalysisType AnalysisType { get; set; }

    public OperationPointPoleZeroTransferFunctionType TransferFunctionType { get; set; }
  }
}
