/*
 * Connects the simulation views' models to the open schematic and the workspace. It finds
 * schematic documents, components and nets, places and removes sources and probes, and writes
 * sweep, Monte Carlo, option and global-parameter settings into the active simulation profile and
 * the project config. Analyses are launched by raising events around a message-router command, so
 * listeners can save configuration and prepare charts before the run and react after it.
 * Verification uses two flags that this class keeps, while the pass or fail answer comes from
 * event handlers writing into shared event args. Results are read back from the simulation data
 * document's charts, and ConstructModel must run before any method that reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melnotro.Data.Dimensional;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.OperationPoint;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Transient;
using Melnotro.Simulation.Common.DocumentViews.Models.Config;
using Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using Melnotro.Simulation.Common.DocumentViews.Models.Profiles;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Models.Verification;
using DXP;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Classes.Utils;
using RT_IntegratedLibrary;
using RT_Workspace;
using RT_SafeInterfaceList;
using Rt_UnifiedDataModel;
using SCHInterfaces;
using SDFInterfaces;
using Rt_Schematic;
using Utils = DXP.Utils;

namespace Melnotro.Simulation.Common.DocumentViews.Repositories
{
    /// <summary>
    /// Each instance keeps one SimulationModel, created lazily by ConstructModel, and one
    /// AdvancedSettingsModel object that ConstructAnalysisSettingsModel hands out and
    /// ApplyAnalysisSettings replaces.
    /// </summary>
    public class DataRepository : IRepository
    {
        /// The list of all available SPICE options
        private static readonly List<SpiceOptionInfo> spiceOptionInfoList = ExternalDllsHelper.GetSpiceOptionsInfo().ToList();
        /// <summary>
        /// The server document this repository was created for; SchDocument and the
        /// current-schematic lookups are resolved from it on every access rather than cached.
        /// </summary>
        private readonly ServerDocumentReference documentReference;

        /// <summary>
        /// Null until ConstructModel runs; the result-related methods dereference it with the
        /// null-forgiving operator and so depend on that call having happened first.
        /// </summary>
        private SimulationModel? simulationModel;
        /// <summary>
        /// Starts from CreateAdvancedSettingsModel defaults and is replaced as a whole by
        /// ApplyAnalysisSettings; ConstructAnalysisSettingsModel copies three flags into it before
        /// returning it.
        /// </summary>
        private AdvancedSettingsModel advancedSettings;
        /// <summary>
        /// Set true by StartVerification and back to false by SetNeedVerification, so it records
        /// that a verification ran since the last change, not whether it passed.
        /// </summary>
        private bool isDataInValidState;
        /// <summary>
        /// True only until the first StartVerification call; nothing in this class sets it back to
        /// true.
        /// </summary>
        private bool beforeFirstVerification;
        /// <summary>
        /// Components the caller found to lack simulation models; AutoAssignModels removes entries
        /// from this same list as they get models.
        /// </summary>
        private List<IComponent> rlcComponentsWithoutModels;

        /// <summary>
        /// Prefers the workspace's focused document when its kind is "SCH" (case-insensitive);
        /// otherwise returns the first schematic among its project siblings, or null when there is
        /// no focused document or no project.
        /// </summary>
        public static IDocument? GetSchematicDocument()
        {
            IDocument? documentDm = (GlobalVars.DXPWorkSpace as IWorkspace)?.DM_FocusedDocument();
            if (string.Equals(documentDm?.DM_DocumentKind(), "SCH", StringComparison.OrdinalIgnoreCase))
            {
                return documentDm;
            }

            foreach (IDocument doc in GetSiblings(documentDm))
            {
                if (string.Equals(doc.DM_DocumentKind(), "SCH", StringComparison.OrdinalIgnoreCase))
                {
                    return doc;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks for the schematic that the global config records for this document, matching by
        /// full path case-insensitively, first against the focused schematic and then against its
        /// project siblings. When nothing matches, it falls back to the focused schematic, which
        /// may itself be null.
        /// </summary>
        public static IDocument? GetCurrentSchematicDocument(ServerDocumentReference documentReference)
        {
            string? currentSchDocFullPath = GlobalConfig.GetCurrentSchDocument(documentReference.Document)?.GetState_DocumentName();
            IDocument? focusedSchDocDm = GetSchematicDocument();
            if (string.Equals(focusedSchDocDm?.DM_FullPath(), currentSchDocFullPath, StringComparison.OrdinalIgnoreCase))
            {
                return focusedSchDocDm;
            }

            foreach (IDocument doc in GetSiblings(focusedSchDocDm))
            {
                if (string.Equals(doc.DM_FullPath(), currentSchDocFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    return doc;
                }
            }

            return focusedSchDocDm;
        }

        /// <summary>
        /// Lazy iterator over the project's logical documents that yields each schematic other than
        /// doc, compared by reference; nothing is read until enumeration starts, and a null doc or
        /// a doc without a project yields nothing.
        /// </summary>
        public static IEnumerable<IDocument> GetSiblings(IDocument? doc)
        {
            IProject? projectDm = doc?.DM_Project();
            if (projectDm == null)
            {
                yield break;
            }

            int documentCount = projectDm.DM_LogicalDocumentCount();
            for (int i = 0; i < documentCount; i++)
            {
                IDocument documentDm = projectDm.DM_LogicalDocuments(i);
                if (string.Equals(documentDm.DM_DocumentKind(), "SCH", StringComparison.OrdinalIgnoreCase) && documentDm != doc)
                {
                    yield return documentDm;
                }
            }
        }

        /// <summary>
        /// For a null document the loop condition compares an int with a null int?, which is false,
        /// so the loop yields nothing.
        /// </summary>
        public static IEnumerable<IComponent> GetComponents(IDocument? doc)
        {
            for (int i = 0; i < doc?.DM_ComponentCount(); i++)
            {
                yield return doc.DM_Components(i);
            }
        }

        /// <summary>
        /// Unlike GetComponents, this overload needs a non-null document; the net count is read
        /// once before the loop.
        /// </summary>
        public static IEnumerable<INet> GetNets(IDocument doc)
        {
            int totalNets = doc.DM_NetCount();
            for (int i = 0; i < totalNets; i++)
            {
                yield return doc.DM_Nets(i);
            }
        }

        /// <summary>
        /// Only sets defaults here; the simulation model itself is built later by ConstructModel.
        /// </summary>
        public DataRepository(ServerDocumentReference documentReference)
        {
            this.documentReference = documentReference;
            advancedSettings = CreateAdvancedSettingsModel();
            isDataInValidState = false;
            beforeFirstVerification = true;
            rlcComponentsWithoutModels = new List<IComponent>();
        }

        /// <summary>
        /// Uses the document's own schematic data when the server document exposes the schematic
        /// interface, otherwise the schematic the global config tracks for it; evaluated again on
        /// every access.
        /// </summary>
        public ISchDocument? SchDocument => (documentReference.Document as ISCH_DocumentInterface)?.GetIData() ?? GlobalConfig.GetCurrentSchDocument(documentReference.Document);

        /// <summary>
        /// Raised just before each analysis launch with the result type and whether all charts
        /// should be hidden.
        /// </summary>
        public event EventHandler<LaunchAnalysisEventArgs>? OnAnalysisLaunching;

        public event EventHandler<SimulationResultType>? OnAnalysisLaunched;

        public event EventHandler<SimulationResult>? OnShowResult;

        public event EventHandler<SimulationResult>? OnRemoveResult;

        public event EventHandler<SimulationResult>? OnLoadProfile;

        public event EventHandler<SimulationResult>? OnResultLockChanged;

        public event EventHandler<SimulationResultType>? OnSaveAnalysisConfigToActiveProfile;

        /// <summary>
        /// Handlers report the verification outcome by setting Successfull on the shared args; with
        /// no handler attached it stays false.
        /// </summary>
        public event EventHandler<VerificationEventArgs>? OnStartVerification;

        /// <summary>
        /// Queried by IsVerificationSuccessful in the same way, through Successfull on a fresh args
        /// object.
        /// </summary>
        public event EventHandler<VerificationEventArgs>? OnGetVerificationSuccessful;

        public event EventHandler<VerificationEventArgs>? OnRunAllAnalyzes;

        public event EventHandler<AdvancedSettingsModel>? OnUpdateParametricSweepList;

        /// <summary>
        /// Raised with null args when the transient probe values shown on the schematic need
        /// recomputing.
        /// </summary>
        public event EventHandler? OnUpdateProbeDisplayValues;

        /// <summary>
        /// Builds the model once and returns the same instance on later calls; the data source
        /// starts as the current document and the analysis setup is filled from
        /// GetAnalysisSetupModel defaults.
        /// </summary>
        public SimulationModel ConstructModel()
        {
            if (simulationModel == null)
            {
                simulationModel = new SimulationModel
                {
                    CurrentDataSource = DataSource.Document,
                    VerificationStep = new VerificationModel(),
                    PreparationStep = new PreparationModel(),
                    AnalysisSetupStep = GetAnalysisSetupModel(),
                    ResultsStep = new SimulationResultsModel(),
                };
            }

            return simulationModel;
        }

        /// <summary>
        /// Voltage maps to "VSRC" and every other source type to "ISRC" before the schematic is
        /// asked to place one.
        /// </summary>
        public SimulationSource? AddSimulationSource(PreparationModel model, SimSourceType simSourceType)
        {
            string typeStr = simSourceType == SimSourceType.Voltage ? "VSRC" : "ISRC";
            // Placement only counts as done when a source object comes back; either way
            // nothing is returned, and the model is refreshed from the document.
            if (SchDocument?.PlaceSingleSource(typeStr) is null)
            {
                return null;
            }
            UpdateDataModel();
            DocumentModified();

            return null;
        }

        /// <summary>
        /// Deselects the source's schematic component and unregisters it from its owning document
        /// before refreshing. The returned bool reports only whether the source was in
        /// model.SimulationSources; a source with no schematic component is still removed from that
        /// list.
        /// </summary>
        public bool RemoveSimulationSource(PreparationModel model, SimulationSource simulationSource)
        {
            simulationSource.SchComponent?.SetState_Selection(false);
            ISchDocument? schDocument = simulationSource.SchComponent?.GetDocument();
            schDocument?.I_UnRegisterFromDocument(simulationSource.SchComponent!);
            UpdateDataModel();
            DocumentModified();
            return model.SimulationSources.Remove(simulationSource);
        }

        /// <summary>
        /// Returns null whether or not placement succeeds; a successful placement is followed by a
        /// data-model refresh and the modified flag.
        /// </summary>
        public ProbeSource? AddProbe(PreparationModel model, ProbeType probeType)
        {
            string measurementType = GetMeasurementType(probeType);
            if (SchDocument?.PlaceSingleProbe(measurementType) == null)
            {
                return null;
            }
            UpdateDataModel();
            DocumentModified();

            return null;
        }

        /// <summary>
        /// Any probe type not listed, including plain voltage, maps to "Voltage".
        /// </summary>
        private string GetMeasurementType(ProbeType probeType)
        {
            switch (probeType)
            {
                case ProbeType.Current:
                    return "Current";
                case ProbeType.Power:
                    return "Power";
                case ProbeType.VoltageDifference:
                    return "VoltageDiff";
                default:
                    return "Voltage";
            }
        }

        /// <summary>
        /// Removes the optional second probe first and then the first one. Both are unregistered
        /// from the document that owns the first probe, and the return value reflects only the
        /// first probe's removal from model.Probes.
        /// </summary>
        public bool RemoveProbeSource(PreparationModel model, ProbeSource? probeSource1, ProbeSource? probeSource2)
        {
            ISchDocument? schDocument = probeSource1?.Probe?.GetDocument();

            if (probeSource2 != null)
            {
                probeSource2.Probe?.SetState_Selection(false);
                schDocument?.I_UnRegisterFromDocument(probeSource2.Probe!);
                model.Probes.Remove(probeSource2);
            }

            probeSource1?.Probe?.SetState_Selection(false);
            schDocument?.I_UnRegisterFromDocument(probeSource1.Probe!);
            UpdateDataModel();
            DocumentModified();
            return model.Probes.Remove(probeSource1);
        }

        /// <summary>
        /// Aborts through the simulation data document tied to the schematic when that document
        /// supports the view-command interface, and does nothing otherwise; the fresh StringBuilder
        /// is not read afterwards.
        /// </summary>
        public void StopCurrentAnalysis()
        {
            (SimulationResultsUpdater.GetSdfDocument(SchDocument) as ISimViewCommands)?.AbortSimulation(new System.Text.StringBuilder());
        }

        /// <summary>
        /// Verification runs first, and the four analyses launch only if listeners then report
        /// success. Only the operation-point launch asks for all charts to be hidden. The final
        /// event carries the result that StartVerification returned, not the later success check.
        /// </summary>
        public void RunAllAnalyzes()
        {
            bool verificationSuccessListener = StartVerification();
            if (IsVerificationSuccessful())
            {
                RunAnalysis(SimulationResultType.OperationPoint, true);
                RunAnalysis(SimulationResultType.DCSweep, false);
                RunAnalysis(SimulationResultType.Transient, false);
                RunAnalysis(SimulationResultType.ACSweep, false);
            }

            OnRunAllAnalyzes?.Invoke(this, new VerificationEventArgs { Successfull = verificationSuccessListener });
        }

        /// <summary>
        /// Each single-analysis runner launches with all charts hidden, unlike the three later
        /// launches inside RunAllAnalyzes.
        /// </summary>
        public void RunOperationPointAnalysis(OperationPoint operationPoint, SimulationModel simulationModel)
        {
            RunAnalysis(SimulationResultType.OperationPoint, true);
        }

        public void RunDCSweepAnalysis(DCSweep model, SimulationModel simulationModel)
        {
            RunAnalysis(SimulationResultType.DCSweep, true);
        }

        /// <summary>
        /// Appends a blank expression (empty text, 0); the transient and AC variants below do the
        /// same on their own models.
        /// </summary>
        public OutputExpression AddDCSweepOutputExpression(DCSweep model)
        {
            OutputExpression expression = new OutputExpression(string.Empty, 0);
            model.OutputExpressions.Add(expression);
            return expression;
        }

        /// <summary>
        /// Seeds the new parameter's name and range from GetParameterForSweep, so a first available
        /// name starting with V gets 1 to 10 in steps of 1.
        /// </summary>
        public DCSweepParameter AddDCSweepParameter(DCSweep model)
        {
            SweepParameterBase parameterToSweep = GetParameterForSweep(model.AvailableParameters);
            DCSweepParameter parameter = new DCSweepParameter(parameterToSweep.Name, parameterToSweep.From, parameterToSweep.To, parameterToSweep.Step);
            model.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Uses the same seeding as the DC variant and adds a linear sweep type.
        /// </summary>
        public SweepParameter AddSweepParameter(AdvancedSettingsModel model)
        {
            SweepParameterBase parameterToSweep = GetParameterForSweep(model.AvailableParameters);
            SweepParameter parameter = new SweepParameter(parameterToSweep.Name, parameterToSweep.From, parameterToSweep.To, parameterToSweep.Step, SweepType.Linear);
            model.Parameters.Add(parameter);
            return parameter;
        }

        private SweepParameterBase GetParameterForSweep(List<string> availableParameters)
        {
            string? parameter = FindParameter(availableParameters, "V");
            if (parameter != null)
            {
                return new SweepParameterBase(parameter, "1", "10", "1");
            }

            parameter = FindParameter(availableParameters, "I");
            if (parameter != null)
            {
                return new SweepParameterBase(parameter, "1", "10", "1");
            }

            parameter = FindParameter(availableParameters, "R");
            if (parameter != null)
            {
                return new SweepParameterBase(parameter, "1K", "100K", "10K");
            }

            parameter = availableParameters.FirstOrDefault();
            return new SweepParameterBase(parameter!, "1n", "1u", "100n");
        }

        /// <summary>
        /// List.Find returns the first match in list order, or null when no name starts with the
        /// prefix.
        /// </summary>
        private string? FindParameter(List<string> availableParameters, string type)
        {
            return availableParameters.Find(x => x.StartsWith(type, StringComparison.OrdinalIgnoreCase));
        }

        public bool RemoveDCSweepOutputExpression(DCSweep model, OutputExpression expression)
        {
            return model.OutputExpressions.Remove(expression);
        }

        public void RunTransientAnalysis(Transient model, SimulationModel simulationModel)
        {
            RunAnalysis(SimulationResultType.Transient, true);
        }

        public OutputExpression AddTransientOutputExpression(Transient model)
        {
            OutputExpression expression = new OutputExpression(string.Empty, 0);
            model.OutputExpressions.Add(expression);
            return expression;
        }

        public bool RemoveTransientOutputExpression(Transient model, OutputExpression expression)
        {
            return model.OutputExpressions.Remove(expression);
        }

        public void RunACSweepAnalysis(ACSweep model, SimulationModel simulationModel)
        {
            RunAnalysis(SimulationResultType.ACSweep, true);
        }

        public OutputExpression AddACSweepOutputExpression(ACSweep model)
        {
            OutputExpression expression = new OutputExpression(string.Empty, 0);
            model.OutputExpressions.Add(expression);
            return expression;
        }

        public bool RemoveACSweepOutputExpression(ACSweep model, OutputExpression expression)
        {
            return model.OutputExpressions.Remove(expression);
        }

        /// <summary>
        /// Copies only the three on/off flags from the setup model into the stored settings and
        /// returns that same object, so the caller's edits change this repository's instance.
        /// </summary>
        public AdvancedSettingsModel ConstructAnalysisSettingsModel(AnalysisSetupModel simulationModel)
        {
            advancedSettings.TempSweep = simulationModel.TempSweep;
            advancedSettings.Sweep = simulationModel.Sweep;
            advancedSettings.MonteCarlo = simulationModel.MonteCarlo;

            return advancedSettings;
        }

        /// <summary>
        /// Replaces the stored settings with the caller's object, saves them to the active profile,
        /// then asks listeners to refresh the parametric sweep list; the refresh event fires even
        /// when no profile was active and nothing was saved.
        /// </summary>
        public void ApplyAnalysisSettings(AdvancedSettingsModel settings)
        {
            advancedSettings = settings;
            SaveAdvancedConfig(settings);
            UpdateParametricSweepList(settings);
        }

        public void UpdateParametricSweepList(AdvancedSettingsModel settings)
        {
            OnUpdateParametricSweepList?.Invoke(this, settings);
        }

        /// <summary>
        /// Reloads the profiles, then rewrites the active profile's config string one section at a
        /// time. Each setter takes the string by ref, so the five calls build on each other in
        /// order. The final string is saved to the profiles and copied into the project config,
        /// which is then flagged modified. With no active profile nothing is written.
        /// </summary>
        private void SaveAdvancedConfig(AdvancedSettingsModel settings)
        {
            SimulationProfileManager.UpdateProfiles();

            if (SimulationProfileManager.ActiveProfile != null)
            {
                string newConfig = SimulationProfileManager.ActiveProfile.Config;
                SweepConfig.SetTempSweep(ref newConfig, settings, ParamSaveLoadType.Save);
                SweepConfig.SetParamSweep(ref newConfig, settings, ParamSaveLoadType.Save);
                SweepConfig.SetMonteCarlo(ref newConfig, settings, ParamSaveLoadType.Save);
                SpiceOptionsConfig.SetOptions(ref newConfig, settings, ParamSaveLoadType.Save);
                GlobalParametersConfig.SetGlobalParameters(ref newConfig, settings, ParamSaveLoadType.Save);
                SimulationProfileManager.ActiveProfile.Config = newConfig;
                SimulationProfileManager.SaveProfiles();

                GlobalConfig.GetOrCreateProjectConfig(SchDocument).Config = newConfig;
                GlobalConfig.SetProjectConfigModified(SchDocument);
            }
        }

        public bool RemoveDCSweepParameter(DCSweep model, DCSweepParameter parameter)
        {
            return model.Parameters.Remove(parameter);
        }

        public bool RemoveSweepParameter(AdvancedSettingsModel model, SweepParameter parameter)
        {
            return model.Parameters.Remove(parameter);
        }

        /// <summary>
        /// Accepts an index equal to Count to append at the end; anything outside 0..Count returns
        /// null and leaves the list unchanged. With two parameters, index 2 appends and index 3 is
        /// rejected. The new parameter gets the first free ParameterN name and the value "0".
        /// </summary>
        public GlobalParameter? AddGlobalParameter(AdvancedSettingsModel model, int index)
        {
            if (index < 0 || index > model.GlobalParameters.Count)
            {
                return null;
            }

            GlobalParameter parameter = new GlobalParameter
            {
                Name = GenerateGlobalParameterName(model),
                Value = "0"
            };
            model.GlobalParameters.Insert(index, parameter);
            return parameter;
        }

        /// <summary>
        /// Counts up from 1 until a name is free under a case-insensitive compare; with Parameter1
        /// and parameter3 present it returns Parameter2.
        /// </summary>
        private string GenerateGlobalParameterName(AdvancedSettingsModel model)
        {
            int counter = 1;
            while (true)
            {
                string name = $"Parameter{counter}";
                if (model.GlobalParameters.All(x => !string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)))
                {
                    return name;
                }

                counter++;
            }
        }

        /// <summary>
        /// Unlike AddGlobalParameter, Count itself is out of range here, because the index must
        /// name an existing entry.
        /// </summary>
        public bool RemoveGlobalParameter(AdvancedSettingsModel model, int index)
        {
            if (index < 0 || index >= model.GlobalParameters.Count)
            {
                return false;
            }

            model.GlobalParameters.RemoveAt(index);
            return true;
        }

        public void ShowResult(SimulationResult result)
        {
            OnShowResult?.Invoke(this, result);
        }

        /// <summary>
        /// True when the saved result config for this name lists at least one chart that still
        /// exists in the simulation data document, either visible (found by id) or hidden (unique
        /// id compared case-insensitively). The data source comes from the simulation model, so
        /// ConstructModel must have run.
        /// </summary>
        public bool CanShowResult(SimulationResult result)
        {
            ResultConfig? resultConfig = GlobalConfig.GetResultConfig(GlobalConfig.GetOrCreateProjectConfig(SchDocument), SchDocument, result.Name, simulationModel!.CurrentDataSource);
            if (resultConfig == null)
            {
                return false;
            }

            IChartCollection? chartCollection = SimulationResultsUpdater.GetSdfDocument(SchDocument)?.GetProperty_ChartCollection() as IChartCollection;
            if (chartCollection == null)
            {
                return false;
            }

            foreach(ChartConfig chart in resultConfig.Charts)
            {
                if (chartCollection.GetProperty_ChartById(chart.Id) != null)
                {
                    return true;
                }

                int hiddenChildrenCount = chartCollection.GetProperty_HiddenChartCount();
                for (int i = 0; i < hiddenChildrenCount; i++)
                {
                    if (string.Equals(chartCollection.GetProperty_HiddenChart(i).GetProperty_UniqueId(), chart.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void LoadProfile(SimulationResult result)
        {
            OnLoadProfile?.Invoke(this, result);
        }

        /// <summary>
        /// Listeners remove the result first. The schematic overlays are rebuilt only when the
        /// removed result was unlocked: operation-point values through SetOpDisplayMode, transient
        /// probe values through the refresh event.
        /// </summary>
        public void RemoveResult(SimulationResult result)
        {
            OnRemoveResult?.Invoke(this, result);

            if (result.Type == SimulationResultType.OperationPoint && !result.IsLocked)
            {
                SetOpDisplayMode(simulationModel!.AnalysisSetupStep.OperationPoint.DisplayType);
            }
            else if (result.Type == SimulationResultType.Transient && !result.IsLocked)
            {
                UpdateProbeDisplayValues();
            }
        }

        /// <summary>
        /// Refreshes the same overlays as RemoveResult but whatever the lock state, because locking
        /// or unlocking changes which result GetUnlockedResultConfig picks.
        /// </summary>
        public void LockResult(SimulationResult result)
        {
            OnResultLockChanged?.Invoke(this, result);
            if (result.Type == SimulationResultType.OperationPoint)
            {
                SetOpDisplayMode(simulationModel!.AnalysisSetupStep.OperationPoint.DisplayType);
            }
            else if (result.Type == SimulationResultType.Transient)
            {
                UpdateProbeDisplayValues();
            }
        }

        private void UpdateProbeDisplayValues()
        {
            OnUpdateProbeDisplayValues?.Invoke(this, null);
        }

        public void SetNeedVerification()
        {
            isDataInValidState = false;
        }

        /// <summary>
        /// Marks the data valid and clears the first-verification flag before raising the event, so
        /// both change even if verification fails; it returns what handlers wrote into Successfull,
        /// or false when none are attached.
        /// </summary>
        public bool StartVerification()
        {
            isDataInValidState = true;
            beforeFirstVerification = false;
            VerificationEventArgs args = new VerificationEventArgs();
            OnStartVerification?.Invoke(this, args);
            return args.Successfull;
        }

        public bool IsDataInValidState()
        {
            return isDataInValidState;
        }

        public bool BeforeFirstVerification()
        {
            return beforeFirstVerification;
        }

        /// <summary>
        /// Asks listeners for the current outcome without changing either flag.
        /// </summary>
        public bool IsVerificationSuccessful()
        {
            VerificationEventArgs args = new VerificationEventArgs();
            OnGetVerificationSuccessful?.Invoke(this, args);
            return args.Successfull;
        }

        /// <summary>
        /// Stores the caller's list itself, so AutoAssignModels later removes entries from that
        /// same list.
        /// </summary>
        public void SetNeedToAutoAssignModels(List<IComponent> components)
        {
            rlcComponentsWithoutModels = components;
        }

        public bool NeedToAutoAssignModels()
        {
            return rlcComponentsWithoutModels.Count > 0;
        }

        /// <summary>
        /// Walks the list backwards so RemoveAt does not shift entries still to be visited.
        /// Components that already had a model or receive one are dropped, and the document is
        /// flagged modified only if at least one was dropped. With three components where only the
        /// middle designator does not start with L, C or R, one entry remains and the document is
        /// marked modified.
        /// </summary>
        public void AutoAssignModels()
        {
            int prevCount = rlcComponentsWithoutModels.Count;
            for (int i = prevCount - 1; i >= 0; i--)
            {
                IComponent? component = rlcComponentsWithoutModels[i];
                if (AssignSingleModel(component))
                {
                    rlcComponentsWithoutModels.RemoveAt(i);
                }
            }

            if (rlcComponentsWithoutModels.Count != prevCount)
            {
                DocumentModified();
            }
        }

        /// <summary>
        /// Derives the model kind from the designator's first letter; components whose designators
        /// do not start with L, C or R stay in the list.
        /// </summary>
        private bool AssignSingleModel(IComponent? component)
        {
            string? fullPhysicalDesignator = component?.DM_FullPhysicalDesignator();
            string? subKind = GetSubKind(fullPhysicalDesignator);
            if (string.IsNullOrEmpty(subKind))
            {
                return false;
            }

            ISchComponent? schComponent = GetSchComponent(component);
            return AssignSingleModel(schComponent, subKind!);
        }

        /// <summary>
        /// Looks at the first character only, upper-cased, so "r12" and "R_LOAD" both give
        /// Resistor; null or empty input gives null.
        /// </summary>
        private string? GetSubKind(string? name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            char ch = char.ToUpper(name[0]);
            switch (ch)
            {
                case 'L':
                    return "Inductor";
                case 'C':
                    return "Capacitor";
                case 'R':
                    return "Resistor";
            }

            return null;
        }

        /// <summary>
        /// Returns true for a component that already has a current SIM implementation and for one
        /// that gets a new default implementation. Returns false only when no implementation could
        /// be added, including when the schematic component is null.
        /// </summary>
        private bool AssignSingleModel(ISchComponent? schComponent, string subKind)
        {
            IImplementation? currentModel = schComponent?.GetState_ImplementationCurrentByModelType("SIM");
            if (currentModel != null)
            {
                // component already has a simulation model
                return true;
            }

            string defaultModelName = $"Default {subKind}";

            // adding new implementation
            IImplementation? newImplementation = schComponent?.AddImplementation($"{defaultModelName}", "SIM", string.Empty);
            if (newImplementation == null)
            {
                return false;
            }

            // trying to add model with default model params
            newImplementation.SetState_IsCurrent(true);
            newImplementation.AddParameter(TParameterType.String, "Kind", "General");
            newImplementation.AddParameter(TParameterType.String, "SubKind", subKind);
            InitModel(newImplementation, schComponent);

            return true;
        }

        /// <summary>
        /// Does nothing when the SIM server module is absent or does not expose the model-editor
        /// interface.
        /// </summary>
        private void InitModel(IImplementation? implementation, ISchComponent? schComponent)
        {
            (GlobalVars.Client.GetServerModuleByName("SIM") as IModelEditor4)?.InitModel(implementation as ISch_Implementation, schComponent as ISch_Component);
        }

        /// <summary>
        /// Loads the owning document if needed, then asks the focused project's data model for the
        /// schematic object behind the component's handle. Returns null when there is no owner
        /// document, no data model, or the handle does not resolve to a schematic component.
        /// </summary>
        private ISchComponent? GetSchComponent(IComponent? component)
        {
            IDocument? docDm = component?.DM_OwnerDocument();
            if (docDm == null)
            {
                return null;
            }

            IUnifiedDataModel? dataModelDm = (GlobalVars.DXPWorkSpace as IWorkspace)?.DM_FocusedProject()?.DM_DataModel();
            if (dataModelDm == null)
            {
                return default;
            }

            if (!docDm.DM_DocumentIsLoaded())
            {
                docDm.DM_LoadDocument();
            }

            dataModelDm.SupportsInterface(component!.DM_SchHandle(), out object? schComponentObj);
            return schComponentObj as ISchComponent;
        }

        /// <summary>
        /// Sends a bare "SCH:" command with empty parameters to the current view; the add and
        /// remove methods call it after each schematic edit and before setting the modified flag.
        /// </summary>
        private void UpdateDataModel()
        {
            Utils.MessageRouterSendCommandToModule("SCH:", string.Empty, GlobalVars.Client?.GetCurrentView());
        }

        /// <summary>
        /// Only flags the schematic's server document as modified; nothing is saved here.
        /// </summary>
        public void DocumentModified()
        {
            SchDocument?.ServerDocumentBasic().SetModified(true);
        }

        /// <summary>
        /// Returns without action for a null document or no items; otherwise highlights the items,
        /// using the workspace's highlight preferences when they are available and plain selection
        /// when they are not.
        /// </summary>
        public void NavigateToObjectList(ISchDocument? document, params object[] items)
        {
            if (document == null)
            {
                return;
            }

            List<object> contents = new List<object>();
            foreach (var item in items)
            {
                contents.Add(item);
            }

            if (contents.Count == 0)
            {
                return;
            }

            SafeInterfaceList safeInterfaceList = new SafeInterfaceList(contents);
            if (GlobalVars.DXPWorkspacePreferences is IWorkspacePreferences preferences)
            {
                var highlightMethodSet = preferences.GetHighlightMethodSet();
                document.Navigate_HighlightObjectList(safeInterfaceList, highlightMethodSet, true);
            }
            else
            {
                var highlightMethodSet = new THighlightMethodSet(new[] { THighlightMethod.HIGHLIGHTMETHOD_SELECT });
                document.Navigate_HighlightObjectList(safeInterfaceList, highlightMethodSet, true);
            }
        }

        /// <summary>
        /// Always clears earlier overlays first, so None just removes them. displayType is a flag
        /// set: each entry from the unlocked operation-point chart is shown when its type bit is in
        /// it. For example, Voltage|Current draws net voltages with a V suffix and pin currents
        /// with an A suffix but skips power. Each kind attaches to a different object type (net,
        /// pin or component) with its own fixed constant.
        /// </summary>
        public void SetOpDisplayMode(OperationPointDisplayType displayType)
        {
            IVirtualParametersManager? virtualParametersManager = (GlobalVars.DXPWorkSpace as IWorkspace)?.DM_FocusedProject()?.DM_GetVirtualParametersManager();
            if (virtualParametersManager == null)
            {
                return;
            }

            virtualParametersManager.ClearVirtualParameters();

            if (displayType == OperationPointDisplayType.None)
            {
                return;
            }

            List<OperationPointDisplayData> displayDataList = GetUnlockedOpDataList();
            foreach (var item in displayDataList)
            {
                if ((item.Type & displayType) != 0)
                {
                    string valueString = ExternalDllsHelper.DoubleToString(item.Value);
                    switch (item.Type)
                    {
                        case OperationPointDisplayType.Voltage:
                            virtualParametersManager.AddNetVirtualParameter(item.ElemName, valueString + "V", 0x416CF1u);
                            break;
                        case OperationPointDisplayType.Current:
                            virtualParametersManager.AddPinVirtualParameter(item.ElemName, valueString + "A", 0x2F2FECu);
                            break;
                        case OperationPointDisplayType.Power:
                            virtualParametersManager.AddComponentVirtualParameter(item.ElemName, valueString + "W", 0xFF5457u);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the waves from last to first and keeps the first one seen for each type and
        /// element name (case-insensitive), so a higher-index wave wins for the same element.
        /// Returns an empty list when there is no unlocked chart.
        /// </summary>
        private List<OperationPointDisplayData> GetUnlockedOpDataList()
        {
            List<OperationPointDisplayData> result = new List<OperationPointDisplayData>();

            IChart? unlockedChart = GetUnlockedChart(SimulationResultType.OperationPoint);
            if (unlockedChart == null)
            {
                return result;
            }

            int waveCount = unlockedChart.GetProperty_SourceWaveCount();
            for (int i = waveCount - 1; i >= 0; i--)
            {
                ISourceWave wave = unlockedChart.GetProperty_SourceWave(i);
                OperationPointDisplayData? waveData = GetWaveData(wave);
                if (waveData != null && result.FirstOrDefault(x => x.Type == waveData.Type && string.Equals(x.ElemName, waveData.ElemName, StringComparison.OrdinalIgnoreCase)) == null)
                {
                    result.Add(waveData);
                }
            }

            return result;
        }

        /// <summary>
        /// Classifies a wave by its name and uses its first Y value. Patterns are tried in order:
        /// "name#branch" is a current placed on pin 1 with its sign dropped; "i&lt;x&gt;(name)" is
        /// a pin current, made absolute only for two-pin parts; "v(net)" is a voltage; "p(elem)" is
        /// a power. Anything else counts as a voltage on the wave's base name. For "ic(Q1)", c maps
        /// to model pin 1, and the current is reported at whichever Q1 pin the port map links to
        /// it.
        /// </summary>
        private OperationPointDisplayData? GetWaveData(ISourceWave wave)
        {
            int pointCount = wave.GetProperty_PointCount();
            if (pointCount == 0)
            {
                return null;
            }

            string waveName = wave.GetProperty_Name();
            float value = wave.GetProperty_YReal(0);

            // analyze current
            Match match = Regex.Match(waveName, @"(.*)#branch", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string name = match.Result("$1");
                string pinName = GetComponentPosPinName(name);
                value = Math.Abs(value);
                return new OperationPointDisplayData(OperationPointDisplayType.Current, pinName, value);
            }

            // (.?) captures at most one character after i, the model pin letter; an empty capture
            // falls back to model pin 1.
            match = Regex.Match(waveName, @"\bi(.?)\((.*)\)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string name = match.Result("$2");
                string param = match.Result("$1");
                string pinName = GetComponentPinName(name, param);
                int pinCount = GetComponentPinCount(name);
                if (pinCount == 2)
                {
                    value = Math.Abs(value);
                }
                return new OperationPointDisplayData(OperationPointDisplayType.Current, pinName, value);
            }

            match = Regex.Match(waveName, @"\bv\((.*)\)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string netName = match.Result("$1");
                return new OperationPointDisplayData(OperationPointDisplayType.Voltage, netName, value);
            }

            match = Regex.Match(waveName, @"\bp\((.*)\)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string element = match.Result("$1");
                return new OperationPointDisplayData(OperationPointDisplayType.Power, element, value);
            }

            waveName = GetWaveBaseName(wave);
            return new OperationPointDisplayData(OperationPointDisplayType.Voltage, waveName, value);
        }

        /// <summary>
        /// Strips a trailing _p, _m or _t followed by exactly one digit, case-insensitive, so
        /// "OUT_p1" becomes "OUT"; other names come back unchanged.
        /// </summary>
        private string? GetWaveBaseName(ISourceWave wave)
        {
            string? waveName = wave.GetProperty_Name();
            Match match = Regex.Match(waveName, @"(.*)(?:_p|_m|_t)\d$", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                return match.Result("$1");
            }

            return waveName;
        }

        /// <summary>
        /// Returns 0 when no component with that designator is on the current schematic.
        /// </summary>
        private int GetComponentPinCount(string name)
        {
            IComponent? component = GetComponentByName(name);
            return component?.DM_PinCount() ?? 0;
        }

        private string GetComponentPosPinName(string elemName)
        {
            return GetComponentPinName(elemName, "1");
        }

        /// <summary>
        /// Turns the model pin letter into a model pin number, then into a schematic pin name
        /// through the port map; returns an empty string when the component is not found.
        /// </summary>
        private string GetComponentPinName(string name, string modelPinName)
        {
            IComponent? component = GetComponentByName(name);
            if (component != null)
            {
                string modelPinDesignator = GetModelPinByName(modelPinName);
                return GetComponentPinByModelPin(component, modelPinDesignator);
            }

            return string.Empty;
        }

        private IComponent? GetComponentByName(string name)
        {
            IDocument? docDm = GetCurrentSchematicDocument(documentReference);

            foreach (IComponent component in GetComponents(docDm))
            {
                if (string.Equals(component.DM_FullPhysicalDesignator(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps d or c to 1, g or b to 2, and s or e to 3, case-insensitively; empty or unknown
        /// letters fall back to 1.
        /// </summary>
        private string GetModelPinByName(string modelPinName)
        {
            if (string.IsNullOrEmpty(modelPinName))
            {
                return "1";
            }

            switch (modelPinName.ToLower())
            {
                case "d":
                    return "1";
                case "g":
                    return "2";
                case "s":
                    return "3";
                case "c":
                    return "1";
                case "b":
                    return "2";
                case "e":
                    return "3";
            }

            return "1";
        }

        /// <summary>
        /// Splits the SIM port map on commas and open parentheses and takes the first piece
        /// containing ":&lt;modelPin&gt;)"; the number before the colon is a 1-based schematic pin
        /// index. A piece "2:1)" for model pin 1 gives index 2, which returns the full name of the
        /// second pin. Returns empty when no piece matches, the prefix is not a number, or the
        /// index is outside 1..pin count.
        /// </summary>
        private string GetComponentPinByModelPin(IComponent component, string modelPin)
        {
            string? portMap = component.DM_CurrentImplementation("SIM")?.DM_PortMap();
            string[]? parts = portMap?.Split(new char[] { ',', '(' }, StringSplitOptions.RemoveEmptyEntries);
            string? part = parts?.FirstOrDefault(x => x.Contains($":{modelPin})"));
            if (Int32.TryParse(part?.Substring(0, part.IndexOf(':')), out int desIndex) && desIndex >= 1 && desIndex <= component.DM_PinCount())
            {
                return component.DM_Pins(desIndex - 1).DM_FullPinName();
            }

            return string.Empty;
        }

        /// <summary>
        /// Collects both the visible and hidden charts of the simulation data document, then
        /// returns the one whose unique id matches the configured chart whose name equals the
        /// result config's Type. Returns null when there is no unlocked result config, no chart
        /// collection, or no match.
        /// </summary>
        private IChart? GetUnlockedChart(SimulationResultType resultType)
        {
            ResultConfig? resultConfig = GetUnlockedResultConfig(resultType);
            if (resultConfig == null)
            {
                return null;
            }

            IChartCollection? chartCollection = SimulationResultsUpdater.GetSdfDocument(SchDocument)?.GetProperty_ChartCollection() as IChartCollection;
            if (chartCollection == null)
            {
                return null;
            }

            List<IChart> allCharts = new List<IChart>();
            for (int i = 0; i < chartCollection.GetProperty_ChartCount(); i++)
            {
                allCharts.Add(chartCollection.GetProperty_Chart(i));
            }

            for (int i = 0; i < chartCollection.GetProperty_HiddenChartCount(); i++)
            {
                allCharts.Add(chartCollection.GetProperty_HiddenChart(i));
            }

            string tabName = resultConfig.Type;

            string? chartIdToFind = resultConfig.Charts.Find(x => string.Equals(x.Name, tabName, StringComparison.OrdinalIgnoreCase))?.Id;
            return allCharts.Find(x => string.Equals(x.GetProperty_UniqueId(), chartIdToFind, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Uses the first unlocked result of that type in list order, and looks up with a null name
        /// when there is none; needs ConstructModel to have run.
        /// </summary>
        private ResultConfig? GetUnlockedResultConfig(SimulationResultType resultType)
        {
            SimulationResult? simResult = simulationModel!.ResultsStep.Results.FirstOrDefault(x => x.Type == resultType && !x.IsLocked);
            return GlobalConfig.GetResultConfig(GlobalConfig.GetOrCreateProjectConfig(SchDocument), SchDocument, simResult?.Name, simulationModel.CurrentDataSource);
        }

        public string? GetUnlockedTransientLaunchDate()
        {
            ResultConfig? config = GetUnlockedResultConfig(SimulationResultType.Transient);
            return config?.Date;
        }

        /// <summary>
        /// Returns the x/y points of the transient wave that matches the probe, negated for a _NEG
        /// probe; returns null when there is no unlocked transient chart or no matching wave.
        /// </summary>
        public List<Tuple<float, float>>? GetProbeDataPoints(string probeName)
        {
            return GetProbeValueTemplate<List<Tuple<float, float>>>(probeName, GetWavePoints);
        }

        /// <summary>
        /// Returns the last point's Y value as text; returns null under the same conditions as the
        /// point list, or when the wave has no points.
        /// </summary>
        public string? GetProbeDisplayValue(string probeName)
        {
            return GetProbeValueTemplate<string>(probeName, GetWaveLastPointValue);
        }

        /// <summary>
        /// Converts the probe name to a wave name, then scans the unlocked transient chart's waves
        /// from the highest index down, comparing base names case-insensitively, and applies
        /// getValueFunc to the first match.
        /// </summary>
        private T? GetProbeValueTemplate<T>(string probeName, Func<ISourceWave, bool, T?> getValueFunc)
        {
            IChart? unlockedChart = GetUnlockedChart(SimulationResultType.Transient);
            if (unlockedChart == null)
            {
                return default(T);
            }

            string? waveName = GetWaveNameByProbeName(probeName, out bool inverted);
            for (int i = unlockedChart.GetProperty_SourceWaveCount() - 1; i >= 0; i--)
            {
                ISourceWave wave = unlockedChart.GetProperty_SourceWave(i);
                if (string.Equals(GetWaveBaseName(wave), waveName, StringComparison.OrdinalIgnoreCase))
                {
                    return getValueFunc(wave, inverted);
                }
            }

            return default(T);
        }

        /// <summary>
        /// A "V_" prefix at a word boundary maps to whatever follows, so "V_OUT" gives "OUT".
        /// Otherwise the name is split at its first underscore into object and pin and any _POS or
        /// _NEG suffix is dropped: "I_R1_NEG" gives "I(R1)" with inverted set. Names without an
        /// underscore give null.
        /// </summary>
        private string? GetWaveNameByProbeName(string? probeName, out bool inverted)
        {
            inverted = false;
            if (string.IsNullOrEmpty(probeName))
            {
                return null;
            }

            // simple case
            Match match = Regex.Match(probeName, @"\bV_(.*)", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                return match.Result("$1");
            }

            // there are to options for the diff probes, for example the probe name V_DiffIN_INp_INn
            // the wave name may be V(DiffIN)_POS or V(DiffIN)_NEG
            // we use the last argument to determine which time wave to display
            string posPostFix = "_POS";
            string negPostFix = "_NEG";
            // Group 3 is optional, so names without the suffix still match and leave inverted
            // false; the lazy groups place the split at the first underscore.
            match = Regex.Match(probeName, @"(.*?)_(.*?)(" + posPostFix + "|" + negPostFix + ")?$", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                string objName = match.Result("$1");
                string pinName = match.Result("$2");
                string postfix = match.Result("$3");
                inverted = string.Equals(postfix, negPostFix, StringComparison.OrdinalIgnoreCase);
                return objName + "(" + pinName + ")";
            }

            return null;
        }

        /// <summary>
        /// Copies every point as an (x, y) pair and negates y when inverted.
        /// </summary>
        private List<Tuple<float, float>> GetWavePoints(ISourceWave wave, bool inverted)
        {
            List<Tuple<float, float>> points = new List<Tuple<float, float>>();
            int pointCount = wave.GetProperty_PointCount();
            for (int i = 0; i < pointCount; i++)
            {
                float x = wave.GetProperty_XReal(i);
                float y = wave.GetProperty_YReal(i);
                if (inverted)
                {
                    y *= -1;
                }

                points.Add(new Tuple<float, float>(x, y));
            }

            return points;
        }

        /// <summary>
        /// Reads only the final point's Y value, applies the same inversion as GetWavePoints and
        /// the same formatter as the operation-point overlays.
        /// </summary>
        private string GetWaveLastPointValue(ISourceWave wave, bool inverted)
        {
            int pointCount = wave.GetProperty_PointCount();
            if (pointCount == 0)
            {
                return null!;
            }

            float value = wave.GetProperty_YReal(pointCount - 1);
            if (inverted)
            {
                value *= -1;
            }

            return ExternalDllsHelper.DoubleToString(value);
        }

        private void SaveAnalysisConfigToActiveProfile(SimulationResultType resultType)
        {
            OnSaveAnalysisConfigToActiveProfile?.Invoke(this, resultType);
        }

        private void BeforeLaunchAnalysis(SimulationResultType resultType, bool hideAllCharts)
        {
            LaunchAnalysisEventArgs args = new LaunchAnalysisEventArgs
            {
                ResultType = resultType,
                HideAllCharts = hideAllCharts
            };

            OnAnalysisLaunching?.Invoke(this, args);
        }

        private void AfterLaunchAnalysis(SimulationResultType resultType)
        {
            OnAnalysisLaunched?.Invoke(this, resultType);
        }
        /// <summary>
        /// Runs in a fixed order: listeners save this analysis type's settings to the active
        /// profile, charts are prepared, the run command is sent, and the launched event fires.
        /// Because the save event comes before the command, whatever handlers write is in place
        /// when the run starts.
        /// </summary>
        private void RunAnalysis(SimulationResultType resultType, bool hideAllCharts)
        {
            SaveAnalysisConfigToActiveProfile(resultType);
            BeforeLaunchAnalysis(resultType, hideAllCharts);
            RunActiveProfileAnalysis();
            AfterLaunchAnalysis(resultType);
        }

        /// <summary>
        /// Builds a pipe-separated key=value parameter string for the workspace report command and
        /// appends the schematic's document name; with no schematic, that name part is empty.
        /// </summary>
        private void RunActiveProfileAnalysis()
        {
            string configuration = "ObjectKind=Simulator" +
                "|Kind=AdvSimNetlist" +
                "|DoEditProperties=False" +
                "|DoReportStatus=False" +
                "|Action=Run" +
                "|DefaultCaption=True" +
                "|ReturnGeneratedDocuments=False";

            configuration += "|SimulationDashboardConfig=Document=" + SchDocument?.GetState_DocumentName();
            Utils.MessageRouterSendCommandToModule("WorkspaceManager:GenerateReport", configuration, GlobalVars.Client?.GetCurrentView());
        }

        /// <summary>
        /// Defaults: all three sweep modes are off, temperature runs from -10 to 60 in steps of 10,
        /// Monte Carlo uses 10 runs with seed -1 and a Gaussian distribution, resistors and
        /// capacitors have a 10% tolerance, GND is the reference net, and each known SPICE option
        /// starts at its default value.
        /// </summary>
        private AdvancedSettingsModel CreateAdvancedSettingsModel()
        {
            return new AdvancedSettingsModel
            {
                TempSweep = false,
                StartTemperature = "-10",
                StopTemperature = "60",
                StepTemperature = "10",
                Sweep = false,
                MonteCarlo = false,
                NumberOfRuns = 10,
                Seed = -1,
                Distribution = MonteCarloDistributionType.Gauss,
                Tolerances =
                {
                    new ToleranceParameter
                    {
                        Type = ToleranceParameterType.Resistors,
                        Enabled = true,
                        Value = new RelativePercentValue(10),
                    },
                    new ToleranceParameter
                    {
                        Type = ToleranceParameterType.Capacitors,
                        Enabled = true,
                        Value = new RelativePercentValue(10),
                    },
                },
                SpiceRefNetName = "GND",
                SpiceOptions = spiceOptionInfoList.Select(option => new SpiceOption
                {
                    Info = option,
                    Value = option.DefaultValue
                }).ToList(),
                IntegrationMethod = IntegrationMethodType.Trapezoidal,
                DigitalSupplyVCC = "5",
                DigitalSupplyVDD = "15",
                OpenMode = AdvancedSettingsOpenMode.General,
            };
        }

        /// <summary>
        /// Starting values for each analysis: operation point with no overlay and all reference
        /// nodes "0", an empty DC sweep, an AC sweep from 1K to 1G with 10 points and decade
        /// spacing, and a transient from 0 to 1m in 10u steps.
        /// </summary>
        private AnalysisSetupModel GetAnalysisSetupModel()
        {
            OperationPoint operationPointAnalysis = new OperationPoint
            {
                DisplayType = OperationPointDisplayType.None,
                AnalysisType = OperationPointPoleZeroAnalysisType.PZ,
                RefNode = "0",
                InputRef = "0",
                OutputRef = "0",
            };

            DCSweep dCSweepAnalysis = new DCSweep();

            ACSweep acSweepAnalysis = new ACSweep
            {
                StartFrequency = "1K",
                EndFrequency = "1G",
                Points = 10,
                Type = ACSweepType.Decade,
                RefNode = "0",
            };

            Transient transientAnalysis = new Transient()
            {
                FundamentalFrequency = "10",
                NumberOfHarmonics = 10,
                StartTime = "0",
                StopTime = "1m",
                Step = "10u",
            };

            return new AnalysisSetupModel(operationPointAnalysis, dCSweepAnalysis, transientAnalysis, acSweepAnalysis);
        }

        /// <summary>
        /// Yields the current schematic's components first; for Project it then adds the components
        /// of every sibling schematic.
        /// </summary>
        private IEnumerable<IComponent> GetComponents(DataSource source)
        {
            IDocument? docDm = GetCurrentSchematicDocument(documentReference);
            foreach (IComponent component in GetComponents(docDm))
            {
                yield return component;
            }

            if (source == DataSource.Project)
            {
                foreach (IDocument doc in GetSiblings(docDm))
                {
                    foreach (IComponent component in GetComponents(doc))
                    {
                        yield return component;
                    }
                }
            }
        }

        /// <summary>
        /// Document always reads the current schematic's nets. Project reads every logical document
        /// of the focused project, except when that project is the workspace's free-documents
        /// project, where the current schematic is read instead.
        /// </summary>
        private IEnumerable<INet> GetNets(DataSource source)
        {
            IWorkspace? workspaceDm = GlobalVars.DXPWorkSpace as IWorkspace;
            IProject? projectDm = source == DataSource.Project ? workspaceDm?.DM_FocusedProject() : null;
            IDocument? docDm = source != DataSource.Document && projectDm != workspaceDm?.DM_FreeDocumentsProject() ? null : GetCurrentSchematicDocument(documentReference);

            if (docDm != null)
            {
                foreach (INet net in GetNets(docDm))
                {
                    yield return net;
                }
            }
            else if (projectDm != null)
            {
                foreach (IDocument doc in projectDm.GetLogicalDocuments())
                {
                    foreach (INet net in GetNets(doc))
                    {
                        yield return net;
                    }
                }
            }
        }

        /// <summary>
        /// Skips empty and "GND" net names and wraps net names that start with a digit, so "5"
        /// becomes "V(5)" while "OUT" stays "OUT". Each component with a SIM "Spice Prefix" then
        /// adds one entry per output name that the prefix's first character provides, such as
        /// name(R1).
        /// </summary>
        public string[] GetSimulationWavesList(DataSource source)
        {
            List<string> result = new List<string>();

            //nets
            foreach (INet net in GetNets(source))
            {
                string netName = net.DM_FullNetName();
                if (!string.IsNullOrEmpty(netName) && netName != "GND")
                {
                    result.Add(char.IsDigit(netName, 0) ? "V(" + netName + ")" : netName);
                }
            }

            //components
            foreach (IComponent component in GetComponents(source))
            {
                string designator = component.DM_FullPhysicalDesignator();
                if (!string.IsNullOrEmpty(designator))
                {
                    string? prefix = component.DM_CurrentImplementation("SIM")?.DM_GetParameterByName("Spice Prefix")?.DM_Value();
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        var namesList = ExternalDllsHelper.GetOutputParamNames(prefix[0]);
                        foreach (string name in namesList)
                        {
                            result.Add(name + "(" + designator + ")");
                        }
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Event handlers set Successfull to report the verification outcome back to the raising
        /// method.
        /// </summary>
        public class VerificationEventArgs : EventArgs
        {
            public bool Successfull { get; set; }
        }

        public class LaunchAnalysisEventArgs : EventArgs
        {
            public SimulationResultType ResultType { get; set; }

            public bool HideAllCharts { get; set; }
        }
    }
}
