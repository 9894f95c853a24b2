/*
 * Reads and writes analysis settings for the operation-point, DC sweep, AC sweep and transient
 * view models to and from a string of named parameters, using a ParamSaveLoadType flag to choose
 * the direction. Each public Set* method binds config keys to model properties through
 * Utils.GetOrSetParam: the getter value is the save side and the lambda is the load side.
 * List-valued settings (sweep parameters and output expressions) are stored as numbered key
 * groups. Old groups are removed before the new ones are written, and load stops at the first
 * missing index. Every save also rewrites a shared Variable/VariablePlot list and stamps the
 * analysis as enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.OperationPoint;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    /// <summary>
    /// Stateless key mapper: all state lives in the caller's config string, which is passed by ref
    /// so the save paths can replace it.
    /// </summary>
    public static class AnalysisConfig
    {
        /// <summary>
        /// TF_Analysis/TF_Enabled and PZ_Analysis/PZ_Enabled are each pairs of keys bound to one
        /// property. Saving writes the same value under both keys, and loading applies them in
        /// order, so the second key of each pair is set last.
        /// </summary>
        public static void SetOp(ref string config, OperationPointViewModel model, ParamSaveLoadType saveLoadType)
        {
            Utils.GetOrSetParam(ref config, "TF_Analysis", model.TransferFunction, x => model.TransferFunction = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TF_Enabled", model.TransferFunction, x => model.TransferFunction = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TF_Source", model.CurrentSource, x => model.CurrentSource = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TF_Reference", model.CurrentRefNode, x => model.CurrentRefNode = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_Analysis", model.PoleZeroAnalysis, x => model.PoleZeroAnalysis = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_Enabled", model.PoleZeroAnalysis, x => model.PoleZeroAnalysis = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_Node1", model.CurrentInput, x => model.CurrentInput = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_Node2", model.CurrentInputRef, x => model.CurrentInputRef = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_Node3", model.CurrentOutput, x => model.CurrentOutput = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_Node4", model.CurrentOutputRef, x => model.CurrentOutputRef = x, saveLoadType);
            // Enums are stored as short tokens through paired To/From converters, so the config
            // never holds enum names or numbers.
            Utils.GetOrSetParam(ref config, "PZ_AnalType", GetOperationPointPoleZeroAnalysisTypeString(model.CurrentAnalysisType), x => model.CurrentAnalysisType = GetOperationPointPoleZeroAnalysisTypeFromString(x), saveLoadType);
            Utils.GetOrSetParam(ref config, "PZ_TfType", GetOperationPointPoleZeroTransferFunctionTypeString(model.CurrentTransferFunctionType), x => model.CurrentTransferFunctionType = GetOperationPointPoleZeroTransferFunctionTypeFromString(x), saveLoadType);
            // Only saving touches keys outside the model. An operation-point save clears the
            // shared Variable list, because an empty list is passed, and marks the analysis with
            // index 2 rather than the 4 used by the sweep and transient analyses.
            if (saveLoadType == ParamSaveLoadType.Save)
            {
                SetExpressions(ref config, new List<OutputExpression>());
                Utils.SetParamValue(ref config, "OP_Analysis", "True");
                Utils.SetParamValue(ref config, "AnalysesDataSavedIndex", "2");
            }
        }

        /// <summary>
        /// Load rebuilds the model's parameter and expression collections from scratch; Save
        /// rewrites the matching keys and flags DC as the saved analysis.
        /// </summary>
        public static void SetDc(ref string config, DCSweepViewModel model, ParamSaveLoadType saveLoadType)
        {
            if (saveLoadType == ParamSaveLoadType.Load)
            {
                LoadDcParameters(config, model);
                LoadDcExpressions(config, model);
            }
            else
            {
                SaveDcParameters(ref config, model);
                SaveDcExpressions(ref config, model);
                Utils.SetParamValue(ref config, "DC_Analysis", "True");
                Utils.SetParamValue(ref config, "AnalysesDataSavedIndex", "4");
            }
        }

        /// <summary>
        /// Existing parameters are removed back to front so that each index stays valid while the
        /// collection shrinks.
        /// </summary>
        private static void LoadDcParameters(string config, DCSweepViewModel model)
        {
            for (var i = model.Parameters.Count - 1; i >= 0; i--)
            {
                model.RemoveParameterCommand?.Execute(model.Parameters[i]);
            }

            // Custom groups are read from index 0 upward until DC_CustomSource<n> is empty, so a
            // gap ends the list. For example, with sources 0 and 1 set and 2 empty, two parameters
            // are added.
            var n = 0;
            while (Utils.IsParamValueNotEmpty(config, "DC_CustomSource" + n))
            {
                SetDcParameterN(ref config, AddParameter(model), n, ParamSaveLoadType.Load);
                n++;
            }

            // These are fallbacks for configs without custom groups. Primary is read only if
            // nothing was loaded, and secondary only when exactly one parameter exists. Configs
            // written by SaveDcParameters with a single custom entry have an empty secondary
            // source, so no duplicate is added.
            if (model.Parameters.Count == 0 && Utils.IsParamValueNotEmpty(config, "DC_PrimarySource"))
            {
                SetDcPrimary(ref config, AddParameter(model), ParamSaveLoadType.Load);
            }

            if (model.Parameters.Count == 1 && Utils.IsParamValueNotEmpty(config, "DC_SecondarySource"))
            {
                SetDcSecondary(ref config, AddParameter(model), ParamSaveLoadType.Load);
            }
        }

        /// <summary>
        /// New parameters are created through the view model's command rather than directly, and
        /// the newest one is taken as the last item. A null result is tolerated by the SetDc*
        /// helpers, which return early.
        /// </summary>
        private static DCSweepParameterViewModel AddParameter(DCSweepViewModel model)
        {
            model.AddParameterCommand.Execute(null);
            return model.Parameters.LastOrDefault();
        }

        /// <summary>
        /// Each parameter, enabled or not, is written as a custom group by position. The first two
        /// enabled ones are also mirrored into the Primary and Secondary keys. Example: [A off, B
        /// on, C on] gives Custom0–2 = A, B, C, Primary = B and Secondary = C.
        /// </summary>
        private static void SaveDcParameters(ref string config, DCSweepViewModel model)
        {
            // Old groups must be cleared first. Otherwise, saving fewer parameters than before
            // would leave stale higher-indexed groups that the load loop would read back.
            ClearDcParameters(ref config);

            for (int i = 0; i < model.Parameters.Count; i++)
            {
                var arg = model.Parameters[i];

                SetDcParameterN(ref config, arg, i, ParamSaveLoadType.Save);
            }

            var enabled = model.Parameters.Where(x => x.Enabled).ToList();

            if (enabled.Count > 0)
            {
                SetDcPrimary(ref config, enabled[0], ParamSaveLoadType.Save);
            }

            if (enabled.Count > 1)
            {
                SetDcSecondary(ref config, enabled[1], ParamSaveLoadType.Save);
            }
        }

        private static void ClearDcParameters(ref string config)
        {
            var n = 0;
            // The Enabled key acts as the sentinel for each group. Removal continues while it was
            // present, then the four sibling keys at that index are dropped.
            while (Utils.RemoveParam(ref config, "DC_CustomEnabled" + n))
            {
                Utils.RemoveParam(ref config, "DC_CustomSource" + n);
                Utils.RemoveParam(ref config, "DC_CustomStart" + n);
                Utils.RemoveParam(ref config, "DC_CustomStop" + n);
                Utils.RemoveParam(ref config, "DC_CustomStep" + n);
                n++;
            }

            // The primary and secondary keys are blanked rather than removed, and secondary is
            // disabled. A model with fewer than two enabled parameters therefore leaves these
            // empty, which the load fallbacks treat as absent.
            Utils.SetParamValue(ref config, "DC_PrimarySource", string.Empty);
            Utils.SetParamValue(ref config, "DC_PrimaryStart", string.Empty);
            Utils.SetParamValue(ref config, "DC_PrimaryStop", string.Empty);
            Utils.SetParamValue(ref config, "DC_PrimaryStep", string.Empty);
            Utils.SetParamValue(ref config, "DC_EnableSecondary", bool.FalseString);
            Utils.SetParamValue(ref config, "DC_SecondarySource", string.Empty);
            Utils.SetParamValue(ref config, "DC_SecondaryStart", string.Empty);
            Utils.SetParamValue(ref config, "DC_SecondaryStop", string.Empty);
            Utils.SetParamValue(ref config, "DC_SecondaryStep", string.Empty);
        }

        private static void SetDcPrimary(ref string config, DCSweepParameterViewModel param, ParamSaveLoadType saveLoadType)
        {
            if (param == null)
            {
                return;
            }

            Utils.GetOrSetParam(ref config, "DC_PrimarySource", param.Name, x => param.Name = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_PrimaryStart", param.From, x => param.From = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_PrimaryStop", param.To, x => param.To = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_PrimaryStep", param.Step, x => param.Step = x, saveLoadType);

            // A stored name of Option[TEMP], matched case-insensitively, is shown as Temp after
            // loading. Saving writes whatever name the parameter holds.
            if (saveLoadType == ParamSaveLoadType.Load && string.Equals(param.Name, "Option[TEMP]", StringComparison.OrdinalIgnoreCase))
            {
                param.Name = "Temp";
            }
        }

        private static void SetDcSecondary(ref string config, DCSweepParameterViewModel param, ParamSaveLoadType saveLoadType)
        {
            if (param == null)
            {
                return;
            }

            // On save this is always true, because SaveDcParameters passes only enabled parameters
            // here. On load it sets the parameter's Enabled flag from the stored value.
            Utils.GetOrSetParam(ref config, "DC_EnableSecondary", param.Enabled, x => param.Enabled = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_SecondarySource", param.Name, x => param.Name = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_SecondaryStart", param.From, x => param.From = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_SecondaryStop", param.To, x => param.To = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_SecondaryStep", param.Step, x => param.Step = x, saveLoadType);

            if (saveLoadType == ParamSaveLoadType.Load && string.Equals(param.Name, "Option[TEMP]", StringComparison.OrdinalIgnoreCase))
            {
                param.Name = "Temp";
            }
        }

        /// <summary>
        /// Binds one parameter to the index-suffixed custom keys, for example DC_CustomStart2 for
        /// index 2. Unlike primary and secondary, no Temp renaming happens here.
        /// </summary>
        private static void SetDcParameterN(ref string config, DCSweepParameterViewModel param, int index, ParamSaveLoadType saveLoadType)
        {
            if (param == null)
            {
                return;
            }

            Utils.GetOrSetParam(ref config, "DC_CustomEnabled" + index, param.Enabled, x => param.Enabled = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_CustomSource" + index, param.Name, x => param.Name = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_CustomStart" + index, param.From, x => param.From = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_CustomStop" + index, param.To, x => param.To = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "DC_CustomStep" + index, param.Step, x => param.Step = x, saveLoadType);
        }

        private static void LoadDcExpressions(string config, DCSweepViewModel model)
        {
            // Adds a row through the view model's command and returns the underlying
            // OutputExpression of the newest row. This lets the shared loader fill in the row
            // without knowing the DC row type.
            Func<OutputExpression> addExpression = () =>
            {
                model.AddOutputExpressionCommand?.Execute(null);
                return model.OutputExpressions.LastOrDefault()?.Source;
            };
            Action<DCSweepOutputExpressionViewModel> removeExpression = x => model.RemoveOutputExpressionCommand?.Execute(x);

            LoadAnalysisModelExpressions(config, "DC_VariableEnabled", "DC_Variable", "DC_VariablePlot", model.OutputExpressions, addExpression, removeExpression);
        }

        private static void SaveDcExpressions(ref string config, DCSweepViewModel model)
        {
            // Only the underlying OutputExpression objects are passed on, so the same save routine
            // serves the DC, AC and transient analyses.
            var expressions = model.OutputExpressions.Select(x => x.Source).ToList();

            SaveAnalysisModelExpressions(ref config, "DC_VariableEnabled", "DC_Variable", "DC_VariablePlot", expressions);
        }

        public static void SetAc(ref string config, ACSweepViewModel model, ParamSaveLoadType saveLoadType)
        {
            // AC_StopFrequency is bound to the model's EndFrequency.
            Utils.GetOrSetParam(ref config, "AC_StartFrequency", model.StartFrequency, x => model.StartFrequency = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "AC_StopFrequency", model.EndFrequency, x => model.EndFrequency = x, saveLoadType);

            Utils.GetOrSetParam(ref config, "AC_TestPoints", model.Points, x => model.Points = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "AC_SweepType", GetAcSweepTypeString(model.Type), x => model.Type = GetAcSweepTypeFromString(x), saveLoadType);

            Utils.GetOrSetParam(ref config, "Noise_Analysis", model.NoiseAnalysis, x => model.NoiseAnalysis = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_Enabled", model.NoiseAnalysis, x => model.NoiseAnalysis = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_Source", model.CurrentNoiseSource, x => model.CurrentNoiseSource = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_Output", model.CurrentOutputNode, x => model.CurrentOutputNode = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_Reference", model.CurrentRefNode, x => model.CurrentRefNode = x, saveLoadType);
            // The noise range and sweep type mirror the AC values. On save, they are written from
            // the AC properties; on load, their setters do nothing, so the AC_* keys alone decide
            // the model state.
            Utils.GetOrSetParam(ref config, "Noise_Start", model.StartFrequency, x => { }, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_Stop", model.EndFrequency, x => { }, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_TestPoints", model.Points, x => { }, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_PointsPerSummary", model.NoisePointsPerSummary, x => model.NoisePointsPerSummary = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "Noise_SweepType", GetAcSweepTypeString(model.Type), x => { }, saveLoadType);

            if (saveLoadType == ParamSaveLoadType.Load)
            {
                LoadAcExpressions(config, model);
            }
            else
            {
                SaveAcExpressions(ref config, model);
                Utils.SetParamValue(ref config, "AC_Analysis", "True");
                // AC uses the same saved-index value as DC and transient.
                Utils.SetParamValue(ref config, "AnalysesDataSavedIndex", "4");
            }
        }

        private static void LoadAcExpressions(string config, ACSweepViewModel model)
        {
            // This is the same add/remove wiring as for DC, bound to the AC view model's commands
            // and row type.
            Func<OutputExpression> addExpression = () =>
            {
                model.AddOutputExpressionCommand?.Execute(null);
                return model.OutputExpressions.LastOrDefault()?.Source;
            };
            Action<ACSweepOutputExpressionViewModel> removeExpression = x => model.RemoveOutputExpressionCommand?.Execute(x);

            LoadAnalysisModelExpressions(config, "AC_VariableEnabled", "AC_Variable", "AC_VariablePlot", model.OutputExpressions, addExpression, removeExpression);
        }

        private static void SaveAcExpressions(ref string config, ACSweepViewModel model)
        {
            var expressions = model.OutputExpressions.Select(x => x.Source).ToList();

            SaveAnalysisModelExpressions(ref config, "AC_VariableEnabled", "AC_Variable", "AC_VariablePlot", expressions);
        }

        public static void SetTran(ref string config, TransientViewModel model, ParamSaveLoadType saveLoadType)
        {
            // TRAN_StepTime and TRAN_MaxStepTime are both bound to Step. They save the same value,
            // and on load the max-step key is applied after the step key. The Fourier enable pair
            // is handled the same way with Furier.
            Utils.GetOrSetParam(ref config, "TRAN_StartTime", model.StartTime, x => model.StartTime = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_StopTime", model.StopTime, x => model.StopTime = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_StepTime", model.Step, x => model.Step = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_MaxStepTime", model.Step, x => model.Step = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_UseInitialConditions", model.UIC, x => model.UIC = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_FourierAnalysis", model.Furier, x => model.Furier = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_FourierEnabled", model.Furier, x => model.Furier = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_FourierFundFreq", model.FundamentalFrequency, x => model.FundamentalFrequency = x, saveLoadType);
            Utils.GetOrSetParam(ref config, "TRAN_FourierNumHarmonics", model.NumberOfHarmonics, x => model.NumberOfHarmonics = x, saveLoadType);

            if (saveLoadType == ParamSaveLoadType.Load)
            {
                LoadTranExpressions(config, model);
            }
            else
            {
                SaveTranExpressions(ref config, model);
                Utils.SetParamValue(ref config, "TRAN_Analysis", "True");
                Utils.SetParamValue(ref config, "AnalysesDataSavedIndex", "4");
                // Each transient save resets TRAN_AlwaysSetDefaults to False, whatever was stored
                // before.
                Utils.SetParamValue(ref config, "TRAN_AlwaysSetDefaults", "False");
            }
        }

        private static void LoadTranExpressions(string config, TransientViewModel model)
        {
            // This is the same add/remove wiring as for DC, bound to the transient view model's
            // commands and row type.
            Func<OutputExpression> addExpression = () =>
            {
                model.AddOutputExpressionCommand?.Execute(null);
                return model.OutputExpressions.LastOrDefault()?.Source;
            };
            Action<TransientOutputExpressionViewModel> removeExpression = x => model.RemoveOutputExpressionCommand?.Execute(x);

            LoadAnalysisModelExpressions(config, "TRAN_VariableEnabled", "TRAN_Variable", "TRAN_VariablePlot", model.OutputExpressions, addExpression, removeExpression);
        }

        private static void SaveTranExpressions(ref string config, TransientViewModel model)
        {
            var expressions = model.OutputExpressions.Select(x => x.Source).ToList();

            SaveAnalysisModelExpressions(ref config, "TRAN_VariableEnabled", "TRAN_Variable", "TRAN_VariablePlot", expressions);
        }

        /// <summary>
        /// Generic over the row type T so that one routine can clear and refill any analysis's
        /// expression collection through the supplied delegates.
        /// </summary>
        private static void LoadAnalysisModelExpressions<T>(string config, string paramEnabledN, string paramVariableN, string paramPlotN, 
            ObservableCollectionEx<T> outputExpressions, Func<OutputExpression> addExpression, Action<T> removeExpression)
        {
            // Rows are removed back to front through the delegate, which runs the view model's
            // remove command, so the indices stay valid while the collection shrinks.
            for (int i = outputExpressions.Count - 1; i >= 0; i--)
            {
                removeExpression(outputExpressions[i]);
            }

            var n = 0;
            // The loop continues while the Enabled key exists at index n. Unlike the DC parameter
            // loop, this checks only that the key exists, so an empty value still produces a row.
            while (Utils.ParamExists(config, paramEnabledN + n))
            {
                var expressionModel = addExpression();

                Utils.GetOrSetParam(ref config, paramEnabledN + n, expressionModel.Enabled, x => expressionModel.Enabled = x, ParamSaveLoadType.Load);
                Utils.GetOrSetParam(ref config, paramVariableN + n, expressionModel.Name, x => expressionModel.Name = x, ParamSaveLoadType.Load);
                Utils.GetOrSetParam(ref config, paramPlotN + n, expressionModel.Plot, x => expressionModel.Plot = x, ParamSaveLoadType.Load);

                n++;
            }

            // If no analysis-specific groups were found, rows are built from the shared Variable
            // list. In that case only the name and plot are set, and an unparsable plot value
            // becomes 0. For example, ("V1", "x") gives Plot 0.
            if (outputExpressions.Count == 0)
            {
                var otherExpressions = GetExpressions(config);

                foreach (var expr in otherExpressions)
                {
                    var expressionModel = addExpression();
                    expressionModel.Name = expr.Item1;
                    expressionModel.Plot = int.TryParse(expr.Item2, out var plot) ? plot : 0;
                }
            }
        }

        private static void SaveAnalysisModelExpressions(ref string config, string paramEnabledN, string paramVariableN, string paramPlotN, List<OutputExpression> expressions)
        {
            var n = 0;
            // Stale groups from an earlier, longer save are removed first, stopping at the first
            // index without an Enabled key.
            while (Utils.RemoveParam(ref config, paramEnabledN + n))
            {
                Utils.RemoveParam(ref config, paramVariableN + n);
                Utils.RemoveParam(ref config, paramPlotN + n);
                n++;
            }

            // All expressions are written densely from index 0 with their Enabled flags. Disabled
            // ones are kept here but left out of the shared list below.
            for (int i = 0; i < expressions.Count; i++)
            {
                Utils.GetOrSetParam(ref config, paramEnabledN + i, expressions[i].Enabled, x => expressions[i].Enabled = x, ParamSaveLoadType.Save);
                Utils.GetOrSetParam(ref config, paramVariableN + i, expressions[i].Name, x => expressions[i].Name = x, ParamSaveLoadType.Save);
                Utils.GetOrSetParam(ref config, paramPlotN + i, expressions[i].Plot, x => expressions[i].Plot = x, ParamSaveLoadType.Save);
            }

            // The shared list is rewritten on every save, so it always reflects the analysis saved
            // most recently.
            SetExpressions(ref config, expressions);
        }

        private static List<Tuple<string, string>> GetExpressions(string config)
        {
            var ret = new List<Tuple<string, string>>();

            var n = 0;
            // Reads Variable0, Variable1 and so on until a name is not found. The plot text is
            // taken as returned by GetParamValue and is parsed later by the caller.
            while (Utils.GetParamValue(config, "Variable" + n, out var name))
            {
                Utils.GetParamValue(config, "VariablePlot" + n, out var plot);
                ret.Add(new Tuple<string, string>(name, plot));
                n++;
            }

            return ret;
        }

        /// <summary>
        /// Only enabled expressions are written, renumbered without gaps. For example, with [V(a)
        /// enabled, V(b) disabled, V(c) enabled, plot 2], the result is Variable0 = V(a) and
        /// Variable1 = V(c) with VariablePlot1 = 2.
        /// </summary>
        private static void SetExpressions(ref string config, List<OutputExpression> expressions)
        {
            var n = 0;
            // The old shared entries are removed first, using the Variable key as the sentinel for
            // each index.
            while (Utils.RemoveParam(ref config, "Variable" + n))
            {
                Utils.RemoveParam(ref config, "VariablePlot" + n);
                n++;
            }

            var enabled = expressions.Where(x => x.Enabled).ToList();
            for (int i = 0; i < enabled.Count; i++)
            {
                Utils.SetParamValue(ref config, "Variable" + i, enabled[i].Name);
                Utils.SetParamValue(ref config, "VariablePlot" + i, enabled[i].Plot.ToString());
            }
        }

        /// <summary>
        /// Unknown enum values are saved as LIN, matching the Linear default used when parsing.
        /// </summary>
        private static string GetAcSweepTypeString(ACSweepType sweepType)
        {
            switch (sweepType)
            {
                case ACSweepType.Linear:
                    return "LIN";
                case ACSweepType.Decade:
                    return "DEC";
                case ACSweepType.Octave:
                    return "OCT";
                default:
                    return "LIN";
            }
        }

        private static ACSweepType GetAcSweepTypeFromString(string sweepType)
        {
            // Parsing goes through the same To-string converter with Linear as the default value.
            return Utils.GetEnumValueFromString(sweepType, ACSweepType.Linear, GetAcSweepTypeString);
        }

        private static string GetOperationPointDisplayTypeString(OperationPointDisplayType displayType)
        {
            switch (displayType)
            {
                case OperationPointDisplayType.Voltage:
                    return "Voltage";
                case OperationPointDisplayType.Power:
                    return "Power";
                case OperationPointDisplayType.Current:
                    return "Current";
                default:
                    return "Voltage";
            }
        }

        private static OperationPointDisplayType GetOperationPointDisplayTypeFromString(string displayType)
        {
            return Utils.GetEnumValueFromString(displayType, OperationPointDisplayType.Voltage, GetOperationPointDisplayTypeString);
        }

        /// <summary>
        /// The pole-only and zero-only types are stored as POL and ZER. Anything else, including
        /// PZ, is stored as PZ.
        /// </summary>
        private static string GetOperationPointPoleZeroAnalysisTypeString(OperationPointPoleZeroAnalysisType analysisType)
        {
            switch (analysisType)
            {
                case OperationPointPoleZeroAnalysisType.PZ:
                    return "PZ";
                case OperationPointPoleZeroAnalysisType.P:
                    return "POL";
                case OperationPointPoleZeroAnalysisType.Z:
                    return "ZER";
                default:
                    return "PZ";
            }
        }

        private static OperationPointPoleZeroAnalysisType GetOperationPointPoleZeroAnalysisTypeFromString(string analysisType)
        {
            return Utils.GetEnumValueFromString(analysisType, OperationPointPoleZeroAnalysisType.PZ, GetOperationPointPoleZeroAnalysisTypeString);
        }

        /// <summary>
        /// Anything other than Vol is stored as CUR, matching the Cur default used when parsing.
        /// </summary>
        private static string GetOperationPointPoleZeroTransferFunctionTypeString(OperationPointPoleZeroTransferFunctionType analysisType)
        {
            switch (analysisType)
            {
                case OperationPointPoleZeroTransferFunctionType.Vol:
                    return "VOL";
                case OperationPointPoleZeroTransferFunctionType.Cur:
                    return "CUR";
                default:
                    return "CUR";
            }
        }

        private static OperationPointPoleZeroTransferFunctionType GetOperationPointPoleZeroTransferFunctionTypeFromString(string analysisType)
        {
            return Utils.GetEnumValueFromString(analysisType, OperationPointPoleZeroTransferFunctionType.Cur, GetOperationPointPoleZeroTransferFunctionTypeString);
        }
    }
}
