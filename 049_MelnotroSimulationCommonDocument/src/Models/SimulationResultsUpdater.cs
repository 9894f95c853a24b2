/*
 * Keeps a schematic's list of simulation results in step with its stored result configs and with
 * the charts of the matching simulation data (.sdf) document. Most public calls first reopen that
 * document through UpdateSdfDocument and return quietly when there is none. A launch is bracketed
 * by two calls. BeforeLaunchAnalysis adds or reuses an unlocked result, strips its charts and
 * records the chart count. AfterLaunchAnalysis then assigns every chart added since that count to
 * the result. SimulationModel and SimulationResultsViewModel must be set first, since several
 * paths use them without null checks.
 */
using System.IO;
using System.Linq;
using DXP;
using RT_ClientServerInterface;
using RT_Workspace;
using Melnotro.Simulation.Common.DocumentViews.Models.Config;
using Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml;
using Melnotro.Simulation.Common.DocumentViews.Models.Profiles;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Results;
using SCHInterfaces;
using SDFInterfaces;
using Utils = Melnotro.Simulation.Common.DocumentViews.Models.Config.Utils;

namespace Melnotro.Simulation.Common.DocumentViews.Models
{
    internal class SimulationResultsUpdater
    {
        /// <summary>
        /// Returns null when no path can be derived. Otherwise the client opens the path as a
        /// SIMDATA document, and a document of another kind also gives null through the cast.
        /// </summary>
        public static ISDFDocument GetSdfDocument(ISchDocument schDocument)
        {
            var sdfPath = GetSdfPath(schDocument);
            if (string.IsNullOrEmpty(sdfPath))
            {
                return null;
            }
            return GlobalVars.Client.OpenDocument("SIMDATA", sdfPath) as ISDFDocument;
        }

        /// <summary>
        /// A free document uses the schematic's own file name, and a project document uses the
        /// project file name under the output path. Either way the extension becomes .sdf, so
        /// output folder Out and project file Amp.prj give Out\Amp.sdf.
        /// </summary>
        private static string GetSdfPath(ISchDocument schDocument)
        {
            if (DXP.Utils.GetProjectOfDocument(schDocument?.GetState_DocumentName(), false) is IProject project)
            {
                string path;
                if (project == GlobalVars.DXPWorkSpace.DM_FreeDocumentsProject() as IProject)
                {
                    path = schDocument?.GetState_DocumentName();
                }
                else
                {
                    path = project.DM_GetOutputPath() + "\\" + project.DM_ProjectFileName();
                }
                return Path.ChangeExtension(path, ".sdf");
            }
            // Null when the document belongs to no project.
            return null;
        }

        public SimulationResultsUpdater(ServerDocumentReference documentReference)
        {
            _documentReference = documentReference;
            _chartsBeforeLaunch = 0;
        }

        /// <summary>
        /// Prefers the schematic data behind the referenced document, and falls back to
        /// GlobalConfig's lookup when the document doesn't expose that interface.
        /// </summary>
        public ISchDocument SchDocument => (_documentReference.Document as ISCH_DocumentInterface)?.GetIData() ?? GlobalConfig.GetCurrentSchDocument(_documentReference.Document);

        /// <summary>
        /// Reads from the data document last set by UpdateSdfDocument, so callers refresh it before
        /// using this.
        /// </summary>
        public IChartCollection ChartCollection => _sdfDocument.GetProperty_ChartCollection() as IChartCollection;

        public SimulationModel SimulationModel { get; set; }

        public SimulationResultsViewModel SimulationResultsViewModel { get; set; }

        public System.Collections.Generic.List<SimulationResult> Results => SimulationModel?.ResultsStep?.Results;

        public void Update()
        {
            if (!UpdateSdfDocument())
            {
                return;
            }

            // Results is null when SimulationModel or its results step is unset, and nothing is
            // loaded then.
            if (Results == null)
            {
                return;
            }

            FillFromProjectConfig();
        }

        /// <summary>
        /// Rebuilds the list from stored configs. It uses the document's own results when a
        /// document config exists and the model reads from the document. Otherwise it uses the
        /// project's results, including when the document source was chosen but no document config
        /// exists.
        /// </summary>
        private void FillFromProjectConfig()
        {
            Results.Clear();

            var projectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            var documentConfig = GlobalConfig.GetDocumentConfig(projectConfig, SchDocument);

            if (documentConfig != null && SimulationModel.CurrentDataSource == DataSource.Document)
            {
                foreach (var resultConfig in documentConfig.Results)
                {
                    AddResultFromConfig(resultConfig);
                }
            }
            else
            {
                foreach (var resultConfig in projectConfig.Results)
                {
                    AddResultFromConfig(resultConfig);
                }
            }

            SortResults();
        }

        /// <summary>
        /// Reorders the results oldest first. It refills the same list from a copy, because that
        /// list belongs to the model and others hold it. OrderBy is stable, so results with equal
        /// dates keep their previous order.
        /// </summary>
        private void SortResults()
        {
            var results = Results.ToArray();
            Results.Clear();
            Results.AddRange(results.OrderBy(x => x.Date));
            SimulationResultsViewModel.UpdateResults();
        }

        private void AddResultFromConfig(ResultConfig resultConfig)
        {
            var date = Utils.DateFromString(resultConfig.Date);
            var result = new SimulationResult(Utils.GetResultTypeByName(resultConfig.Type), resultConfig.Name, date, resultConfig.IsLocked);
            Results.Add(result);

            UpdateChartList(resultConfig);
        }

        /// <summary>
        /// Walks the stored charts backwards, so removing one doesn't shift the entries still to
        /// visit. A chart whose id matches no visible or hidden chart (compared without case) is
        /// dropped from the config, and the others take the chart's current name.
        /// </summary>
        private void UpdateChartList(ResultConfig resultConfig)
        {
            var charts = GetCurrentChartList();
            var resultChartList = resultConfig.Charts;
            for (var i = resultChartList.Count - 1; i >= 0; --i)
            {
                var chart = charts.Find(x => string.Equals(x.GetProperty_UniqueId(), resultChartList[i].Id, System.StringComparison.OrdinalIgnoreCase));
                if (chart == null)
                {
                    resultChartList.Remove(resultChartList[i]);
                }
                else
                {
                    resultChartList[i].Name = chart.GetProperty_Name();
                }
            }
        }

        /// <summary>
        /// Collects the visible charts first and then the hidden ones, so a stored id can match a
        /// chart in either state.
        /// </summary>
        private System.Collections.Generic.List<IChart> GetCurrentChartList()
        {
            var charts = new System.Collections.Generic.List<IChart>();

            var activeChartsCount = ChartCollection.GetProperty_ChartCount();
            for (var i = 0; i < activeChartsCount; ++i)
            {
                charts.Add(ChartCollection.GetProperty_Chart(i));
            }

            var hiddenChartsCount = ChartCollection.GetProperty_HiddenChartCount();
            for (var i = 0; i < hiddenChartsCount; ++i)
            {
                charts.Add(ChartCollection.GetProperty_HiddenChart(i));
            }

            return charts;
        }

        /// <summary>
        /// Runs before an analysis. It makes sure an unlocked result of this type exists with the
        /// launch date, deletes that result's previous charts, and hides all charts if asked. It
        /// then records the visible chart count, so AfterLaunchAnalysis treats any higher index as
        /// new; for example, 3 visible charts means the run's charts start at index 3.
        /// </summary>
        public void BeforeLaunchAnalysis(SimulationResultType resultType, bool hideAllCharts)
        {
            if (!UpdateSdfDocument())
            {
                return;
            }

            AddNewResult(resultType);
            SortResults();

            ClearUnlockedResultCharts(resultType);

            if (hideAllCharts)
            {
                HideAllCharts();
            }

            _chartsBeforeLaunch = ChartCollection.GetProperty_ChartCount();
        }

        /// <summary>
        /// Does nothing when no unlocked result of the type, or no stored config for it, is found.
        /// </summary>
        public void AfterLaunchAnalysis(SimulationResultType resultType)
        {
            if (!UpdateSdfDocument())
            {
                return;
            }

            var result = GetUnlockedResult(resultType);
            if (result == null)
            {
                return;
            }
            var resultConfig = GetResultConfig(result.Name);
            if (resultConfig == null)
            {
                return;
            }
            AddNewChartsToResultConfig(resultConfig);
        }

        /// <summary>
        /// Only the unlocked result of the type loses its charts, so locked results keep theirs.
        /// </summary>
        private void ClearUnlockedResultCharts(SimulationResultType resultType)
        {
            var result = GetUnlockedResult(resultType);
            if (result == null)
            {
                return;
            }
            var resultConfig = GetResultConfig(result.Name);
            if (resultConfig != null)
            {
                RemoveChartsFromResultConfig(resultConfig);
            }
        }

        /// <summary>
        /// Deletes the charts from the data document before clearing their ids, since the ids are
        /// needed to find them. It then flags the project config as changed.
        /// </summary>
        private void RemoveChartsFromResultConfig(ResultConfig resultConfig)
        {
            RemoveSdfTabs(resultConfig);

            resultConfig.Charts.Clear();
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        /// <summary>
        /// Going from the last index down keeps the remaining indices valid if hiding a chart takes
        /// it out of the visible list.
        /// </summary>
        private void HideAllCharts()
        {
            for (var i = ChartCollection.GetProperty_ChartCount() - 1; i >= 0; --i)
            {
                ChartCollection.HideChart(i);
            }
        }

        /// <summary>
        /// Calls Update first to reload the list and open the data document. If an unlocked result
        /// of the type exists, it is reused: its date moves to the launch date, and its config is
        /// rewritten, or created if missing. Otherwise a new result and a config are created with
        /// the same generated name.
        /// </summary>
        public void AddNewResult(SimulationResultType resultType)
        {
            Update();
            if (_sdfDocument == null)
            {
                return;
            }

            // Generated before any new config is added, so the name that CreateSimulationResult
            // generates again comes out the same.
            var name = GenerateUniqueResultName(resultType);
            // The launch date comes from the active profile's LaunchDate parameter when it is
            // present, and otherwise is now. It is kept as text for the config.
            var config = SimulationProfileManager.ActiveProfile?.Config;
            var date = System.DateTimeOffset.Now;
            if (Utils.GetParamValue(config, "LaunchDate", out var dateString))
            {
                date = Utils.DateFromString(dateString);
            }
            else
            {
                dateString = Utils.DateToString(date);
            }
            var type = Utils.GetResultNameByType(resultType);

            var result = GetUnlockedResult(resultType);
            if (result != null)
            {
                result.Date = date;

                var resultConfig = GetResultConfig(result.Name);
                if (resultConfig != null)
                {
                    RewriteResultConfig(resultConfig, dateString, config);
                }
                else
                {
                    CreateResultConfig(name, type, dateString, config);
                }
            }
            else
            {
                CreateSimulationResult(resultType, date);
                CreateResultConfig(name, type, dateString, config);
            }

            SimulationResultsViewModel.UpdateResults();
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        private void CreateSimulationResult(SimulationResultType resultType, System.DateTimeOffset date)
        {
            var name = GenerateUniqueResultName(resultType);
            var result = new SimulationResult(resultType, name, date, false);
            Results.Add(result);
        }

        /// <summary>
        /// Returns the first unlocked result of the type in list order, or null.
        /// </summary>
        private SimulationResult GetUnlockedResult(SimulationResultType resultType)
        {
            foreach (var result in Results)
            {
                if (!result.IsLocked && result.Type == resultType)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the plain type name, then appends 2, 3 and so on until no stored config has that
        /// name. For example, if configs T and T 2 exist, it returns T 3.
        /// </summary>
        private string GenerateUniqueResultName(SimulationResultType resultType)
        {
            var name = Utils.GetResultNameByType(resultType);
            var result = name;
            var i = 2;
            while (true)
            {
                if (GetResultConfig(result) == null)
                {
                    break;
                }

                result = string.Format("{0} {1}", name, i);
                i++;
            }
            return result;
        }

        /// <summary>
        /// A new config starts unlocked and goes to the document's or the project's results,
        /// according to the model's data source.
        /// </summary>
        private ResultConfig CreateResultConfig(string name, string type, string date, string config)
        {
            var projectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            var resultConfig = new ResultConfig
            {
                Name = name,
                Type = type,
                Date = date,
                Config = config,
                IsLocked = false
            };

            if (SimulationModel.CurrentDataSource == DataSource.Document)
            {
                GlobalConfig.AddResultToDocument(projectConfig, SchDocument, resultConfig);
            }
            else
            {
                GlobalConfig.AddResultToProject(projectConfig, resultConfig);
            }

            return resultConfig;
        }

        private void RewriteResultConfig(ResultConfig resultConfig, string date, string config)
        {
            resultConfig.Date = date;
            resultConfig.Config = config;
        }

        /// <summary>
        /// Treats every visible chart from the recorded index up to the current count as produced
        /// by this run. Each one is titled with the result name, and its name and id are stored.
        /// The first new chart is then made active.
        /// </summary>
        private void AddNewChartsToResultConfig(ResultConfig resultConfig)
        {
            var chartCount = ChartCollection.GetProperty_ChartCount();
            for (var i = _chartsBeforeLaunch; i < chartCount; ++i)
            {
                var chart = ChartCollection.GetProperty_Chart(i);
                if (chart != null)
                {
                    chart.SetProperty_Title(resultConfig.Name);

                    var name = chart.GetProperty_Name();
                    var id = chart.GetProperty_UniqueId();
                    var chartConfig = CreateChartConfig(name, id);
                    resultConfig.Charts.Add(chartConfig);
                }
            }

            ChartCollection.SetProperty_ActiveChartIndex(_chartsBeforeLaunch);
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        private ChartConfig CreateChartConfig(string name, string id)
        {
            return new ChartConfig
            {
                Name = name,
                Id = id,
            };
        }

        /// <summary>
        /// Shows the result's hidden charts first so that the second pass can find every one of
        /// them by id among the visible charts and delete it. The hidden count is read again for
        /// each chart because showing one changes it, and ids that no longer resolve give -1 and
        /// are skipped.
        /// </summary>
        private void RemoveSdfTabs(ResultConfig resultConfig)
        {
            foreach (var chart in resultConfig.Charts)
            {
                var hiddenChartsCount = ChartCollection.GetProperty_HiddenChartCount();
                for (int i = 0; i < hiddenChartsCount; i++)
                {
                    if (string.Equals(ChartCollection.GetProperty_HiddenChart(i).GetProperty_UniqueId(), chart.Id, System.StringComparison.OrdinalIgnoreCase))
                    {
                        ChartCollection.ShowChart(i);
                        break;
                    }
                }
            }

            foreach (var chart in resultConfig.Charts)
            {
                var chartIndex = ChartCollection.GetProperty_ChartIndexById(chart.Id);
                if (chartIndex != -1)
                {
                    ChartCollection.DeleteChart(chartIndex);
                }
            }
        }

        private void RedrawSdf()
        {
            ChartCollection.GetProperty_ViewManager()?.FullUpdate();
        }

        /// <summary>
        /// Only when the given result is unlocked, every other result of the same type is locked,
        /// both in the list and in its config. Then the given result's own flag is copied to its
        /// config as it is, so this call never changes that result's own lock.
        /// </summary>
        public void LockResult(SimulationResult result)
        {
            foreach (var item in Results)
            {
                if (item != result && item.Type == result.Type && !result.IsLocked)
                {
                    item.IsLocked = true;
                    var resultConfig = GetResultConfig(item.Name);
                    if (resultConfig != null)
                    {
                        resultConfig.IsLocked = true;
                    }
                }
            }

            var config = GetResultConfig(result.Name);
            if (config != null)
            {
                config.IsLocked = result.IsLocked;
            }
            SimulationResultsViewModel.UpdateStatus();
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        /// <summary>
        /// The result leaves the list and the view first, and if no config has its name nothing
        /// else changes. Otherwise the config is removed from the list chosen by the data source,
        /// and its charts are deleted when the data document can be opened.
        /// </summary>
        public void RemoveResult(SimulationResult result)
        {
            Results.Remove(result);
            SimulationResultsViewModel.UpdateResults();

            var projectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            var documentConfig = GlobalConfig.GetDocumentConfig(projectConfig, SchDocument);
            var resultConfig = GetResultConfig(result.Name);
            if (resultConfig == null)
            {
                return;
            }

            if (SimulationModel.CurrentDataSource == DataSource.Document)
            {
                documentConfig.Results.Remove(resultConfig);
            }
            else
            {
                projectConfig.Results.Remove(resultConfig);
            }

            if (UpdateSdfDocument())
            {
                RemoveSdfTabs(resultConfig);
            }
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        /// <summary>
        /// Hides every chart, then shows only this result's hidden charts titled with its name. It
        /// refreshes the view and brings the data document forward.
        /// </summary>
        public void ShowResult(SimulationResult result)
        {
            if (!UpdateSdfDocument())
            {
                return;
            }

            var resultConfig = GetResultConfig(result.Name);
            if (resultConfig == null)
            {
                return;
            }

            HideAllCharts();
            ShowSdfTabs(resultConfig);
            RedrawSdf();
            GlobalVars.Client.ShowDocument(_sdfDocument as IServerDocument);
        }

        private void ShowSdfTabs(ResultConfig resultConfig)
        {
            foreach (var chart in resultConfig.Charts)
            {
                var hiddenChartsCount = ChartCollection.GetProperty_HiddenChartCount();
                for (int i = 0; i < hiddenChartsCount; ++i)
                {
                    var chartToShow = ChartCollection.GetProperty_HiddenChart(i);
                    if (string.Equals(chartToShow?.GetProperty_UniqueId(), chart.Id, System.StringComparison.OrdinalIgnoreCase))
                    {
                        chartToShow?.SetProperty_Title(resultConfig.Name);
                        ChartCollection.ShowChart(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reopens the data document for the current schematic on each call, replaces the cached
        /// one, and reports whether it was found.
        /// </summary>
        private bool UpdateSdfDocument()
        {
            _sdfDocument = GetSdfDocument(SchDocument);
            return _sdfDocument != null;
        }

        /// <summary>
        /// Looks a config up by name in the document's or the project's results, depending on the
        /// data source. It creates the project config if none exists yet.
        /// </summary>
        private ResultConfig GetResultConfig(string name)
        {
            return GlobalConfig.GetResultConfig(GlobalConfig.GetOrCreateProjectConfig(SchDocument), SchDocument, name, SimulationModel.CurrentDataSource);
        }

        private readonly ServerDocumentReference _documentReference;
        private ISDFDocument _sdfDocument;
        /// <summary>
        /// The visible chart count recorded at the end of BeforeLaunchAnalysis. AfterLaunchAnalysis
        /// starts counting new charts from this index.
        /// </summary>
        private int _chartsBeforeLaunch;
    }
}
