/*
 * Keeps a schematic document's simulation configuration string in step across the project config,
 * the single active profile and the dashboard view models. On open, LoadConfig fetches the project
 * config and merges global parameters. It turns old profiles into locked results, keeps one "Mixed
 * Sim Configuration" profile, and pushes the config into the view models. It then reloads the
 * first unlocked result of each main analysis type. Later saves, data source changes and result
 * loads rewrite a local config string through Utils helpers and store it in both the active
 * profile and ProjectConfig.
 */
using System.Linq;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml;
using Melnotro.Simulation.Common.DocumentViews.Models.Profiles;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using Melnotro.Simulation.Common.DocumentViews.ViewModels;
using Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis;
using SCHInterfaces;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    /// <summary>
    /// The three view model properties are assigned from outside after construction. Several
    /// loaders and savers skip their work when the one they need is null.
    /// </summary>
    internal class SimulationDashboardConfigManager
    {
        /// <summary>
        /// SchDocument reads from this reference on every access, so the resolved document is never
        /// cached.
        /// </summary>
        private readonly DXP.ServerDocumentReference documentReference;

        /// <summary>
        /// Subscribes at construction, so every analysis save raised by the repository is written
        /// into the active profile and the project config.
        /// </summary>
        public SimulationDashboardConfigManager(IRepository repository, DXP.ServerDocumentReference documentReference)
        {
            this.documentReference = documentReference;

            Repository = repository;
            Repository.OnSaveAnalysisConfigToActiveProfile += OnSaveAnalysisConfigToActiveProfile;
        }

        public IRepository Repository { get; }

        /// <summary>
        /// Uses the data interface of the document when the document is a schematic document
        /// interface. Otherwise, or when that call gives null, it falls back to GlobalConfig's
        /// lookup.
        /// </summary>
        public ISchDocument SchDocument => (documentReference.Document as ISCH_DocumentInterface)?.GetIData() ?? GlobalConfig.GetCurrentSchDocument(documentReference.Document);

        public SimulationDashboardViewModel DashboardViewModel { get; set; }
        public AdvancedSettingsModel AdvancedSettings { get; set; }
        public AnalysisViewModel AnalysisViewModel { get; set; }

        public ProjectConfig ProjectConfig { get; set; }
        /// <summary>
        /// Both accessors refresh the profiles first, so they work on the stored profile rather
        /// than a cached copy. The getter gives null when no profile is active. The setter saves
        /// the profiles even when no profile is active, in which case the value is dropped.
        /// </summary>
        public string ActiveProfileConfig 
        {
            get
            {
                SimulationProfileManager.UpdateProfiles();
                return SimulationProfileManager.ActiveProfile?.Config;
            }
            set
            {
                SimulationProfileManager.UpdateProfiles();
                if (SimulationProfileManager.ActiveProfile != null)
                {
                    SimulationProfileManager.ActiveProfile.Config = value;
                }
                SimulationProfileManager.SaveProfiles();
            }
        } 

        /// <summary>
        /// Returns quietly when no result of that name exists for the current data source.
        /// Otherwise it loads only the analyses enabled in the result and makes that config the
        /// project config. It then marks the project modified. LoadConfig also copies a non-empty
        /// config into the active profile.
        /// </summary>
        public void LoadResult(string resultName)
        {
            var results = GlobalConfig.GetResultConfig(ProjectConfig, SchDocument, resultName, DashboardViewModel.CurrentDataSource);
            if (results == null)
            { 
                return;
            }
            LoadConfig(results.Config, false);
            ProjectConfig.Config = results.Config;
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }
        /// <summary>
        /// Rewrites only SheetsToNetlist in the active profile's config so it matches the
        /// dashboard, then copies the config into the project config. Nothing happens when the
        /// active profile has no config. Passing false updates the config without marking the
        /// project modified.
        /// </summary>
        public void UpdateConfigOnDataSourceChanged(bool setModified)
        {
            var config = ActiveProfileConfig;
            if (string.IsNullOrEmpty(config))
            {
                return;
            }

            AddDataSourceToConfig(ref config);

            ActiveProfileConfig = config;
            ProjectConfig.Config = config;
            if (setModified)
            {
                GlobalConfig.SetProjectConfigModified(SchDocument);
            }
        }
        /// <summary>
        /// Reloads every analysis from the project config when the document becomes active. Unlike
        /// LoadConfig(), it skips profile migration and the reload of unlocked results.
        /// </summary>
        public void UpdateConfigOnDocumentActivated()
        {
            ProjectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            GlobalConfig.UpdateDocumentList(ProjectConfig, SchDocument);
            
            LoadConfig(ProjectConfig.Config, true);
        }
        /// <summary>
        /// The order matters. Profiles are prepared first so the single profile exists and holds
        /// the project config. The full load then fills every view model, and unlocked results then
        /// override analysis settings and fix the one enabled analysis.
        /// </summary>
        public void LoadConfig()
        {
            ProjectConfig = GlobalConfig.GetOrCreateProjectConfig(SchDocument);
            GlobalConfig.UpdateDocumentList(ProjectConfig, SchDocument);

            PrepareProfiles();
            LoadConfig(ProjectConfig.Config, true);
            LoadUnlockedAnalysisResults();
        }

        /// <summary>
        /// Each main type's latest unlocked result is loaded into the view models first. The config
        /// is then rebuilt around its first enabled main analysis. For example, if that type is
        /// DCSweep, all four main analyses are saved from the view models, the main flags are
        /// cleared while advanced ones are kept, and DC_Analysis is set to True. Unknown becomes
        /// Transient.
        /// </summary>
        private void LoadUnlockedAnalysisResults()
        {
            LoadSingleUnlockedAnalysisResult(SimulationResultType.OperationPoint);
            LoadSingleUnlockedAnalysisResult(SimulationResultType.DCSweep);
            LoadSingleUnlockedAnalysisResult(SimulationResultType.ACSweep);
            LoadSingleUnlockedAnalysisResult(SimulationResultType.Transient);

            var config = ProjectConfig.Config;
            var resultType = Utils.GetSimulationTypesFromConfig(config).FirstOrDefault();
            resultType = resultType == SimulationResultType.Unknown ? SimulationResultType.Transient : resultType;

            AddAnalysisToConfig(ref config, resultType, true);
            DisableAllAnalyzes(ref config, false);
            EnableAnalysis(ref config, resultType);
            AddDataSourceToConfig(ref config);

            ProjectConfig.Config = config;
            ActiveProfileConfig = config;
        }
        /// <summary>
        /// Searches the document's results when the dashboard uses Document and the document has a
        /// config, and the project's results otherwise. Only the first unlocked result of the type
        /// is considered. If its config is empty the method stops without trying later results, and
        /// only the analyses enabled in it are loaded.
        /// </summary>
        private void LoadSingleUnlockedAnalysisResult(SimulationResultType resultType)
        {
            var documentConfig = GlobalConfig.GetDocumentConfig(ProjectConfig, SchDocument);
            var resultsList = documentConfig != null && DashboardViewModel.CurrentDataSource == DataSource.Document
                ? documentConfig.Results
                : ProjectConfig.Results;
            foreach (var result in resultsList)
            {
                if (result.IsLocked || Utils.GetResultTypeByName(result.Type) != resultType)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(result.Config))
                {
                    return;
                }
                LoadAnalyzesConfig(result.Config, false);
                return;
            }
        }

        /// <summary>
        /// Global parameters are merged and written into every profile before the profiles become
        /// results, so the results carry them. The single profile is added before the others are
        /// removed, so one profile always remains. All changes are saved once at the end.
        /// </summary>
        private void PrepareProfiles()
        {
            SimulationProfileManager.UpdateProfiles();
            // prepare global parameters
            LoadAndCombineGlobalParameters();
            SetProfilesGlobalParameters();
            // prepare profiles to results
            ConvertProfilesToResults();
            // keep only the single config profile
            AddSingleConfigProfile();
            RemoveOtherProfiles();

            SimulationProfileManager.SaveProfiles();
        }
        /// <summary>
        /// When the project config is not empty, only its global parameters are loaded. Otherwise
        /// each profile's parameters are read into a scratch settings object. A parameter is added
        /// only if no parameter of that name exists yet, ignoring case, so the first profile
        /// defining a name wins.
        /// </summary>
        private void LoadAndCombineGlobalParameters()
        {
            // set global parameter from the current config
            var config = ProjectConfig.Config;
            if (!string.IsNullOrEmpty(config))
            {
                GlobalParametersConfig.SetGlobalParameters(ref config, AdvancedSettings, ParamSaveLoadType.Load);
                return;
            }
            // set a global parameter if it was set in any profile config
            var settings = new AdvancedSettingsModel();
            foreach (var profile in SimulationProfileManager.Profiles)
            {
                config = profile.Config;
                GlobalParametersConfig.SetGlobalParameters(ref config, settings, ParamSaveLoadType.Load);
                foreach (var param in settings.GlobalParameters)
                {
                    if (!AdvancedSettings.GlobalParameters.Exists(x => string.Equals(x.Name, param.Name, System.StringComparison.OrdinalIgnoreCase)))
                    {
                        AdvancedSettings.GlobalParameters.Add(param);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the merged global parameters back into every profile's config, including the
        /// single-config profile.
        /// </summary>
        private void SetProfilesGlobalParameters()
        {
            foreach (var profile in SimulationProfileManager.Profiles)
            {
                var config = profile.Config;
                GlobalParametersConfig.SetGlobalParameters(ref config, AdvancedSettings, ParamSaveLoadType.Save);
                profile.Config = config;
            }
        }
        /// <summary>
        /// Each non-empty profile other than the single-config one becomes a locked result. With
        /// exactly one document in the project, the result is a document result with
        /// SheetsToNetlist "0"; otherwise it is a project result with "1". A profile with no main
        /// analysis enabled becomes a result with an empty type.
        /// </summary>
        private void ConvertProfilesToResults()
        {
            foreach (var profile in SimulationProfileManager.Profiles)
            {
                if (IsSingleConfigProfile(profile) || string.IsNullOrEmpty(profile.Config))
                {
                    continue;
                }

                var config = profile.Config;
                var documentResult = ProjectConfig.Documents.Count == 1;
                var documentResultN = documentResult ? Consts.SheetsToNetlistDocument : Consts.SheetsToNetlistProject;
                Utils.SetParamValue(ref config, Consts.SheetsToNetlist, documentResultN);
                var resultTypes = Utils.GetSimulationTypesFromConfig(config);
                // A profile enabling several main analyses is split into one result per type. Each
                // is named with the profile name, an underscore and the type name, and has only
                // that analysis enabled.
                if (resultTypes.Count > 1)
                {
                    //splitting the config
                    var profileName = profile.Name;
                    foreach (var resultType in resultTypes)
                    {
                        // The same config string is reused across iterations, so the main flags
                        // must be cleared before each enable. Without this, each split result
                        // would inherit the flags of earlier iterations. Advanced flags are kept.
                        DisableAllAnalyzes(ref config, false);
                        EnableAnalysis(ref config, resultType);

                        var resultTypeName = Utils.GetResultNameByType(resultType);
                        var name = profileName + "_" + resultTypeName;
                        AddResultIfNotExists(name, resultTypeName, config, documentResult);
                    }
                    continue;
                }
                var type = resultTypes.Count > 0 ? Utils.GetResultNameByType(resultTypes.First()) : string.Empty;
                AddResultIfNotExists(profile.Name, type, config, documentResult);
            }
        }
        /// <summary>
        /// A result with the same name in the target data source is left as it is, so running the
        /// migration again adds no duplicates. New results are locked and dated now.
        /// </summary>
        private void AddResultIfNotExists(string name, string type, string config, bool documentResult)
        {
            var dataSource = documentResult ? DataSource.Document : DataSource.Project;
            if (GlobalConfig.GetResultConfig(ProjectConfig, SchDocument, name, dataSource) != null)
            {
                return;
            }

            var date = Utils.DateToString(System.DateTimeOffset.Now);
            var result = new ResultConfig
            {
                Name = name,
                Type = type,
                Date = date,
                IsLocked = true,
                Config = config
            };
            if (documentResult)
            {
                GlobalConfig.AddResultToDocument(ProjectConfig, SchDocument, result);
            }
            else
            {
                GlobalConfig.AddResultToProject(ProjectConfig, result);
            }
        }
        /// <summary>
        /// Runs only when no single-config profile exists. An empty project config is taken from
        /// the active profile; otherwise the project config overwrites the active profile's config.
        /// If both are empty, a fresh config saves every analysis from the view models, clears all
        /// flags and enables Transient.
        /// </summary>
        private void AddSingleConfigProfile()
        {
            if (SimulationProfileManager.Profiles.Exists(IsSingleConfigProfile))
            { 
                return;
            }

            if (string.IsNullOrEmpty(ProjectConfig.Config))
            {
                ProjectConfig.Config = ActiveProfileConfig;
            }
            else
            {
                ActiveProfileConfig = ProjectConfig.Config;
            }

            if (string.IsNullOrEmpty(ProjectConfig.Config))
            {
                var config = string.Empty;
                FillConfig(ref config, SimulationResultType.Transient, true);
                DisableAllAnalyzes(ref config, true);
                EnableAnalysis(ref config, SimulationResultType.Transient);

                ProjectConfig.Config = config;
                ActiveProfileConfig = config;
            }
            else
            {
                // set advanced analyzes enabled values
                var config = ProjectConfig.Config;
                // Stores whether each advanced analysis is enabled under its separate _Enabled
                // key. The callback does nothing.
                Utils.GetOrSetParam(ref config, Consts.TfEnabled, Utils.AnalysisEnabled(config, Consts.TfAnalysis), x => { }, ParamSaveLoadType.Save);
                Utils.GetOrSetParam(ref config, Consts.PzEnabled, Utils.AnalysisEnabled(config, Consts.PzAnalysis), x => { }, ParamSaveLoadType.Save);
                Utils.GetOrSetParam(ref config, Consts.NoiseEnabled, Utils.AnalysisEnabled(config, Consts.NoiseAnalysis), x => { }, ParamSaveLoadType.Save);
                Utils.GetOrSetParam(ref config, Consts.TranFourierEnabled, Utils.AnalysisEnabled(config, Consts.TranFourierAnalysis), x => { }, ParamSaveLoadType.Save);
                // set DataSource config for backward compatibility
                var documentResult = ProjectConfig.Documents.Count == 1;
                var documentResultN = documentResult ? Consts.SheetsToNetlistDocument : Consts.SheetsToNetlistProject;
                Utils.SetParamValue(ref config, Consts.SheetsToNetlist, documentResultN);

                ProjectConfig.Config = config;
                ActiveProfileConfig = config;
            }
            // This profile is added only after the config is settled. Before this point,
            // ActiveProfileConfig refers to whichever profile was active before.
            SimulationProfileManager.AddProfile(Consts.MixedSimConfigProfile);
        }
        private void RemoveOtherProfiles()
        {
            // The profiles are copied to an array first because RemoveProfile changes Profiles
            // during the loop, and changing a list while enumerating it would throw.
            var profiles = SimulationProfileManager.Profiles.ToArray();
            foreach (var profile in profiles)
            {
                if (!IsSingleConfigProfile(profile))
                {
                    SimulationProfileManager.RemoveProfile(profile.Name);
                }
            }
        }
        private bool IsSingleConfigProfile(SimulationProfile profile)
        {
            return string.Equals(profile.Name, Consts.MixedSimConfigProfile, System.StringComparison.OrdinalIgnoreCase);
        }
        
        /// <summary>
        /// An empty config leaves the view models and the profile untouched. Otherwise the data
        /// source, analyses, sweeps and advanced settings are loaded in that order, and the config
        /// finally becomes the active profile's config.
        /// </summary>
        private void LoadConfig(string config, bool allAnalyzes)
        {
            if (string.IsNullOrEmpty(config))
            {
                return;
            }

            LoadDashboardConfig(config);
            LoadAnalyzesConfig(config, allAnalyzes);
            LoadSweepConfig(config);
            LoadAdvancedSettingsConfig(config);
            ActiveProfileConfig = config;
        }
        private void LoadDashboardConfig(string config)
        {
            Utils.GetParamValue(config, Consts.SheetsToNetlist, out string sheetsToNetlist);
            var dataSource = string.Equals(sheetsToNetlist, Consts.SheetsToNetlistDocument, System.StringComparison.OrdinalIgnoreCase) ? DataSource.Document : DataSource.Project;
            if (DashboardViewModel != null && dataSource != DashboardViewModel.CurrentDataSource)
            {
                // The flag is raised around the assignment, so a data source taken from the config
                // is not handled as a user change. It is reset right after.
                DashboardViewModel.SuppressCurrentDataSourceModified = true;
                DashboardViewModel.CurrentDataSource = dataSource;
                DashboardViewModel.SuppressCurrentDataSourceModified = false;
            }
        }
        private void LoadAnalyzesConfig(string config, bool allAnalyzes)
        {
            if (AnalysisViewModel == null)
            {
                return;
            }

            // When allAnalyzes is true, all four main analyses are loaded whatever their flags
            // are. When it is false, only the analyses whose flag is enabled are loaded.
            if (allAnalyzes || Utils.AnalysisEnabled(config, Consts.OpAnalysis))
            {
                AnalysisConfig.SetOp(ref config, AnalysisViewModel.OperationPointSimulation, ParamSaveLoadType.Load);
            }
            if (allAnalyzes || Utils.AnalysisEnabled(config, Consts.DcAnalysis))
            {
                AnalysisConfig.SetDc(ref config, AnalysisViewModel.DcSweepSimulation, ParamSaveLoadType.Load);
            }
            if (allAnalyzes || Utils.AnalysisEnabled(config, Consts.AcAnalysis))
            {
                AnalysisConfig.SetAc(ref config, AnalysisViewModel.AcSweepSimulation, ParamSaveLoadType.Load);
            }
            if (allAnalyzes || Utils.AnalysisEnabled(config, Consts.TranAnalysis))
            {
                AnalysisConfig.SetTran(ref config, AnalysisViewModel.TransientSimulation, ParamSaveLoadType.Load);
            }
        }
        private void LoadSweepConfig(string config)
        {
            if (AdvancedSettings == null)
            {
                return;
            }
            // AdvancedSettings is filled first. Its three sweep objects are then handed to the
            // analysis view model with updates suppressed until all three are set.
            SweepConfig.SetTempSweep(ref config, AdvancedSettings, ParamSaveLoadType.Load);
            SweepConfig.SetParamSweep(ref config, AdvancedSettings, ParamSaveLoadType.Load);
            SweepConfig.SetMonteCarlo(ref config, AdvancedSettings, ParamSaveLoadType.Load);
            AnalysisViewModel.SuppressUpdateAnalysisSettings = true;
            AnalysisViewModel.TempSweep = AdvancedSettings.TempSweep;
            AnalysisViewModel.Sweep = AdvancedSettings.Sweep;
            AnalysisViewModel.MonteCarlo = AdvancedSettings.MonteCarlo;
            AnalysisViewModel.SuppressUpdateAnalysisSettings = false;
        }
        private void LoadAdvancedSettingsConfig(string config)
        {
            if (AdvancedSettings == null)
            {
                return;
            }
            // SPICE options are loaded from the config into AdvancedSettings.
            SpiceOptionsConfig.SetOptions(ref config, AdvancedSettings, ParamSaveLoadType.Load);
        }
        
        /// <summary>
        /// Saves the current view model state for the given analysis type into the config and
        /// stamps the launch date. The config is then stored in the active profile and the project,
        /// and the project is marked modified. Ignored when the active profile has no config.
        /// </summary>
        private void OnSaveAnalysisConfigToActiveProfile(object sender, SimulationResultType resultType)
        {
            var config = ActiveProfileConfig;
            if (string.IsNullOrEmpty(config))
            {
                return;
            }
            
            FillConfig(ref config, resultType, false);
            AddLaunchDateToConfig(ref config);

            ActiveProfileConfig = config;
            ProjectConfig.Config = config;
            GlobalConfig.SetProjectConfigModified(SchDocument);
        }

        /// <summary>
        /// Every analysis flag, advanced ones included, is cleared before the settings are saved.
        /// This method does not call EnableAnalysis; AddSingleConfigProfile calls it afterwards for
        /// Transient.
        /// </summary>
        private void FillConfig(ref string config, SimulationResultType resultType, bool allAnalyzes)
        {
            DisableAllAnalyzes(ref config, true);
            AddAnalysisToConfig(ref config, resultType, allAnalyzes);
            AddSweepToConfig(ref config);
            AddAdvancedSettingsToConfig(ref config);
            AddDataSourceToConfig(ref config);
        }
        
        /// <summary>
        /// Passing false clears only the four main analyses and keeps TF, PZ, noise, Fourier and
        /// the sweep flags.
        /// </summary>
        private void DisableAllAnalyzes(ref string config, bool disableAdvanced)
        {
            Utils.SetParamValue(ref config, Consts.OpAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.TranAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.DcAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.AcAnalysis, Consts.False);
            if (!disableAdvanced)
            {
                return;
            }

            Utils.SetParamValue(ref config, Consts.TfAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.PzAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.NoiseAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.TranFourierAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.TempSweepAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.ParamSweepAnalysis, Consts.False);
            Utils.SetParamValue(ref config, Consts.MonteCarloAnalysis, Consts.False);
        }
        
        /// <summary>
        /// Only the four main types set a flag. Any other type, including Unknown, leaves the
        /// config unchanged, so after DisableAllAnalyzes no main analysis stays enabled.
        /// </summary>
        private void EnableAnalysis(ref string config, SimulationResultType resultType)
        {
            switch (resultType)
            {
                case SimulationResultType.OperationPoint:
                    Utils.SetParamValue(ref config, Consts.OpAnalysis, Consts.True);
                    break;
                case SimulationResultType.DCSweep:
                    Utils.SetParamValue(ref config, Consts.DcAnalysis, Consts.True);
                    break;
                case SimulationResultType.ACSweep:
                    Utils.SetParamValue(ref config, Consts.AcAnalysis, Consts.True);
                    break;
                case SimulationResultType.Transient:
                    Utils.SetParamValue(ref config, Consts.TranAnalysis, Consts.True);
                    break;
            }
        }

        /// <summary>
        /// Mirrors LoadAnalyzesConfig in save mode, but chooses analyses by the given type rather
        /// than by the flags in the config.
        /// </summary>
        private void AddAnalysisToConfig(ref string config, SimulationResultType resultType, bool allAnalyzes)
        {
            if (AnalysisViewModel == null)
            {
                return;
            }
            if (allAnalyzes || resultType == SimulationResultType.OperationPoint)
            {
                AnalysisConfig.SetOp(ref config, AnalysisViewModel.OperationPointSimulation, ParamSaveLoadType.Save);
            }
            if (allAnalyzes || resultType == SimulationResultType.DCSweep)
            {
                AnalysisConfig.SetDc(ref config, AnalysisViewModel.DcSweepSimulation, ParamSaveLoadType.Save);
            }
            if (allAnalyzes || resultType == SimulationResultType.ACSweep)
            {
                AnalysisConfig.SetAc(ref config, AnalysisViewModel.AcSweepSimulation, ParamSaveLoadType.Save);
            }
            if (allAnalyzes || resultType == SimulationResultType.Transient)
            {
                AnalysisConfig.SetTran(ref config, AnalysisViewModel.TransientSimulation, ParamSaveLoadType.Save);
            }
        }

        /// <summary>
        /// Writes the temperature, parameter and Monte Carlo sweep settings held in
        /// AdvancedSettings into the config.
        /// </summary>
        private void AddSweepToConfig(ref string config)
        {
            SweepConfig.SetTempSweep(ref config, AdvancedSettings, ParamSaveLoadType.Save);
            SweepConfig.SetParamSweep(ref config, AdvancedSettings, ParamSaveLoadType.Save);
            SweepConfig.SetMonteCarlo(ref config, AdvancedSettings, ParamSaveLoadType.Save);
        }

        private void AddAdvancedSettingsToConfig(ref string config)
        {
            // OldCfgLoaded and SimViewSetup are set to fixed values every time a config is filled.
            Utils.SetParamValue(ref config, Consts.OldCfgLoaded, Consts.True);
            Utils.SetParamValue(ref config, Consts.SimViewSetup, Consts.SimViewSetupShowActiveSignalsProbes);
            SpiceOptionsConfig.SetOptions(ref config, AdvancedSettings, ParamSaveLoadType.Save);
        }

        private void AddDataSourceToConfig(ref string config)
        {
            // A null DashboardViewModel compares unequal to Document, so the value falls back to
            // the project value "1".
            var value = DashboardViewModel?.CurrentDataSource == DataSource.Document
                ? Consts.SheetsToNetlistDocument
                : Consts.SheetsToNetlistProject;
            Utils.SetParamValue(ref config, Consts.SheetsToNetlist, value);
        }

        private void AddLaunchDateToConfig(ref string config)
        {
            // The current time is formatted by Utils.DateToString, the same formatter used for
            // result dates.
            var launchDateStr = Utils.DateToString(System.DateTimeOffset.Now);
            Utils.SetParamValue(ref config, Consts.LaunchDate, launchDateStr);
        }
    }
}
