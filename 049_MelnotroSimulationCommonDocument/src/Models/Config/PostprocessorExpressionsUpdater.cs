/*
 * Edits the output-expression lists saved in a simulation result's configuration, finding the
 * result by chart id, so that expressions can be added, renamed or removed and plots can be moved
 * or removed. Each public edit passes a list operation to ChangeExpressions. That method finds the
 * ResultConfig, loads the analysis settings into a view model, applies the operation, rebuilds the
 * view model's expression collection and saves the settings back. When the result is the current
 * one (its date matches the project's LaunchDate), the live view model and simulation model are
 * edited and the project config is updated too. SimulationModel and AnalysisViewModel must be
 * assigned first; until then every edit silently does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Transient;
using Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis;
using SCHInterfaces;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    public class PostprocessorExpressionsUpdater
    {
        public PostprocessorExpressionsUpdater(IRepository repository, DXP.ServerDocumentReference documentReference)
        {
            this.documentReference = documentReference;
            Repository = repository;
        }

        private readonly DXP.ServerDocumentReference documentReference;

        public IRepository Repository { get; }

        /// <summary>
        /// Re-evaluated on each access: it uses GetIData from the document's
        /// ISCH_DocumentInterface, and falls back to GlobalConfig.GetCurrentSchDocument when the
        /// cast fails or GetIData returns null.
        /// </summary>
        public ISchDocument SchDocument
        {
            get {
                return (documentReference.Document as ISCH_DocumentInterface)?.GetIData() ??
                       GlobalConfig.GetCurrentSchDocument(documentReference.Document);
            }
        }

        /// <summary>
        /// Must be set before any edit; ChangeExpressions returns early while this is null, and for
        /// current results its AnalysisSetupStep supplies the list that gets edited.
        /// </summary>
        public SimulationModel SimulationModel { get; set; }

        /// <summary>
        /// Must be set before any edit; for current results its DC, transient or AC view model is
        /// the one loaded, rebuilt and saved.
        /// </summary>
        public AnalysisViewModel AnalysisViewModel { get; set; }

        /// <summary>
        /// Appends without checking for duplicates, so the same name on the same plot can be stored
        /// twice.
        /// </summary>
        public void AddExpression(string chartId, string expression, int plotIndex)
        {
            ChangeExpressions(chartId, outputExpressions =>
            {
                outputExpressions.Add(new OutputExpression(expression, plotIndex));
            });
        }

        /// <summary>
        /// Renames and moves every entry whose name matches case-insensitively and whose plot
        /// equals oldPlotIndex; if none match, the lists stay the same but the config is still
        /// saved and flagged modified.
        /// </summary>
        public void SetExpression(string chartId, string oldExpression, string newExpression, int oldPlotIndex,
            int newPlotIndex)
        {
            ChangeExpressions(chartId, outputExpressions =>
            {
                foreach (var outputExpression in outputExpressions)
                {
                    if (string.Equals(outputExpression.Name, oldExpression, StringComparison.OrdinalIgnoreCase) &&
                        outputExpression.Plot == oldPlotIndex)
                    {
                        outputExpression.Name = newExpression;
                        outputExpression.Plot = newPlotIndex;
                    }
                }
            });
        }

        public void RemoveExpression(string chartId, string expression, int plotIndex)
        {
            ChangeExpressions(chartId, outputExpressions =>
            {
                // Removes all matching entries, not just the first, with the same case-insensitive
                // name and exact plot test as SetExpression.
                outputExpressions.RemoveAll(x => string.Equals(x.Name, expression, StringComparison.OrdinalIgnoreCase) &&
                                                 x.Plot == plotIndex);
            });
        }

        /// <summary>
        /// Moves one plot to a new index and shifts the plots in between to close the gap. For
        /// from=1, to=3: plot 1 becomes 3, and plots 2 and 3 become 1 and 2. For from=3, to=1: plot
        /// 3 becomes 1, and plots 1 and 2 become 2 and 3.
        /// </summary>
        public void MovePlot(string chartId, int from, int to)
        {
            // Equal indices return before ChangeExpressions, so nothing is saved or flagged
            // modified.
            if (from == to)
            {
                return;
            }

            var plotIndexIncreased = from < to;
            ChangeExpressions(chartId, outputExpressions =>
            {
                foreach (var outputExpression in outputExpressions)
                {
                    if (outputExpression.Plot == from)
                    {
                        outputExpression.Plot = to;
                    }
                    else if (plotIndexIncreased && from < outputExpression.Plot && outputExpression.Plot <= to)
                    {
                        outputExpression.Plot--;
                    }
                    else if (!plotIndexIncreased && to <= outputExpression.Plot && outputExpression.Plot < from)
                    {
                        outputExpression.Plot++;
                    }
                }
            });
        }

        /// <summary>
        /// Deletes every expression on the plot, then shifts higher plots down by one so indices
        /// stay contiguous; with index=1, plots 0,1,2,3 become 0, (removed), 1, 2.
        /// </summary>
        public void RemovePlot(string chartId, int index)
        {
            ChangeExpressions(chartId, outputExpressions =>
            {
                outputExpressions.RemoveAll(x => x.Plot == index);

                foreach (var outputExpression in outputExpressions)
                {
                    if (outputExpression.Plot > index)
                    {
                        outputExpression.Plot--;
                    }
                }
            });
        }

        private void ChangeExpressions(string chartId, Action<List<OutputExpression>> processExpressions)
        {
            // Fetched before the lookup because a current result's edit is also written into the
            // project-level config below.
            var projectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            var resultConfig = GetResultConfigByChartId(chartId);
            // A missing chart or an unset model makes the edit a no-op, with no save and no
            // modified flag.
            if (resultConfig == null || SimulationModel == null || AnalysisViewModel == null)
            {
                return;
            }

            var config = resultConfig.Config;
            var isCurrentResult = IsCurrentResult(resultConfig);
            // A result type other than DC sweep, transient or AC sweep matches no case; the config
            // is then written back unchanged and still flagged modified.
            var resultType = Utils.GetResultTypeByName(resultConfig.Type);
            switch (resultType)
            {
                case SimulationResultType.DCSweep:
                {
                    var dcSweep = new DCSweep();
                    // A non-current result loads into a throwaway view model built over a fresh
                    // DCSweep and SimulationModel, so the live analysis view model is not altered.
                    var temp = new DCSweepViewModel(dcSweep, new SimulationModel(), Repository);
                    var realViewModel = AnalysisViewModel.DcSweepSimulation;
                    var vm = isCurrentResult ? realViewModel : temp;
                    // Load copies the stored settings from config into the chosen view model
                    // before the expressions are edited.
                    AnalysisConfig.SetDc(ref config, vm, ParamSaveLoadType.Load);
                    // For a non-current result, the list edited is the one on the DCSweep wrapped
                    // by the temporary view model.
                    var outputExpressions = isCurrentResult
                        ? SimulationModel.AnalysisSetupStep.DcSweep.OutputExpressions
                        : dcSweep.OutputExpressions;
                    processExpressions(outputExpressions);
                    // The view-model collection is cleared and refilled from the edited list
                    // inside the block returned by DeclareSuppressChangeEventsBlock.
                    using (vm.OutputExpressions.DeclareSuppressChangeEventsBlock())
                    {
                        vm.OutputExpressions.Clear();
                        vm.OutputExpressions.AddRange(
                            outputExpressions.Select(x => new DCSweepOutputExpressionViewModel(x)));
                    }

                    // Save writes the view model, now holding the edited expressions, back into
                    // the local config copy.
                    AnalysisConfig.SetDc(ref config, vm, ParamSaveLoadType.Save);
                    if (isCurrentResult && projectConfig != null)
                    {
                        // Copied into a local because a property cannot be passed by ref; the
                        // reassignment afterwards stores the result.
                        var projectConfigConfig = projectConfig.Config;
                        AnalysisConfig.SetDc(ref projectConfigConfig, vm, ParamSaveLoadType.Save);
                        projectConfig.Config = projectConfigConfig;
                    }

                    break;
                }

                // Same load, edit, rebuild and save sequence as the DC sweep case, using the
                // transient models and SetTran.
                case SimulationResultType.Transient:
                {
                    var transient = new Transient();
                    var temp = new TransientViewModel(transient, new SimulationModel(), Repository);
                    var realViewModel = AnalysisViewModel.TransientSimulation;
                    var vm = isCurrentResult ? realViewModel : temp;
                    AnalysisConfig.SetTran(ref config, vm, ParamSaveLoadType.Load);
                    var outputExpressions = isCurrentResult
                        ? SimulationModel.AnalysisSetupStep.Transient.OutputExpressions
                        : transient.OutputExpressions;
                    processExpressions(outputExpressions);
                    using (vm.OutputExpressions.DeclareSuppressChangeEventsBlock())
                    {
                        vm.OutputExpressions.Clear();
                        vm.OutputExpressions.AddRange(outputExpressions.Select(x =>
                            new TransientOutputExpressionViewModel(x)));
                    }

                    AnalysisConfig.SetTran(ref config, vm, ParamSaveLoadType.Save);
                    if (isCurrentResult && projectConfig != null)
                    {
                        var projectConfigConfig = projectConfig.Config;
                        AnalysisConfig.SetTran(ref projectConfigConfig, vm, ParamSaveLoadType.Save);
                        projectConfig.Config = projectConfigConfig;
                    }

                    break;
                }

                // Same sequence again for AC sweep results, using the AC models and SetAc.
                case SimulationResultType.ACSweep:
                {
                    var acSweep = new ACSweep();
                    var temp = new ACSweepViewModel(acSweep, new SimulationModel(), Repository);
                    var realViewModel = AnalysisViewModel.AcSweepSimulation;
                    var vm = isCurrentResult ? realViewModel : temp;
                    AnalysisConfig.SetAc(ref config, vm, ParamSaveLoadType.Load);
                    var outputExpressions = isCurrentResult
                        ? SimulationModel.AnalysisSetupStep.AcSweep.OutputExpressions
                        : acSweep.OutputExpressions;
                    processExpressions(outputExpressions);
                    using (vm.OutputExpressions.DeclareSuppressChangeEventsBlock())
                    {
                        vm.OutputExpressions.Clear();
                        vm.OutputExpressions.AddRange(outputExpressions.Select(x =>
                            new ACSweepOutputExpressionViewModel(x)));
                    }

                    AnalysisConfig.SetAc(ref config, vm, ParamSaveLoadType.Save);
                    if (isCurrentResult && projectConfig != null)
                    {
                        var projectConfigConfig = projectConfig.Config;
                        AnalysisConfig.SetAc(ref projectConfigConfig, vm, ParamSaveLoadType.Save);
                        projectConfig.Config = projectConfigConfig;
                    }

                    break;
                }
            }

            // The setters took config by ref, so the result config has to be updated from the
            // local variable.
            resultConfig.Config = config;
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        /// <summary>
        /// Searches the project's own results first, then each document's results in order; the
        /// first result owning a chart with this id wins, otherwise null.
        /// </summary>
        private ResultConfig GetResultConfigByChartId(string chartId)
        {
            var projectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            ResultConfig result = GetResultConfigByChartId(projectConfig.Results, chartId);
            if (result != null)
            {
                return result;
            }

            foreach (var documentConfig in projectConfig.Documents)
            {
                result = GetResultConfigByChartId(documentConfig.Results, chartId);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        private ResultConfig GetResultConfigByChartId(List<ResultConfig> results, string chartId)
        {
            // Chart ids compare case-insensitively.
            return results.FirstOrDefault(result =>
                result.Charts.Exists(x => string.Equals(x.Id, chartId, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// A result counts as current when its parsed Date equals the parsed LaunchDate parameter
        /// of the project config; a null resultConfig passes a null date to the parser.
        /// </summary>
        private bool IsCurrentResult(ResultConfig resultConfig)
        {
            Utils.GetParamValue(GlobalConfig.GetOrCreateProjectConfig(SchDocument).Config, "LaunchDate", out var lastSimulationDateStr);
            var lastSimulationDate = Utils.DateFromString(lastSimulationDateStr);
            return Utils.DateFromString(resultConfig?.Date) == lastSimulationDate;
        }
    }
}
