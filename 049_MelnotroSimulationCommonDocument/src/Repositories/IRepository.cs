/*
 * Declares the contract between document views and the simulation data layer, which a
 * DataRepository class is expected to implement. The contract has three groups of members. Events
 * carry launch, result, profile, verification, sweep-list and probe-display notifications.
 * Construct, Add and Remove members edit the analysis models. Run, result and verification methods
 * drive analyses and expose their state. Callers therefore change state through the methods and
 * learn of outcomes by subscribing to the events or by calling the query members.
 */
using System;
using System.Collections.Generic;
using RT_Workspace;
using RT_Graphic_Classes.Types;
using RT_NET_Classes;
using RT_Port_Types;
using Melnotro.Simulation.Common.DocumentViews.Controls;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Managers;
using Melnotro.Simulation.Common.DocumentViews.SimulationFacade;
using Melnotro.Simulation.Common.DocumentViews.SimulationFacade.Interfaces;
using Melnotro.Simulation.Common.DocumentViews.Presenters.Results;
using Melnotro.Simulation.Common.DocumentViews.Controls.Messages;
using Melnotro.Simulation.Common.DocumentViews.Controls.Results;

using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.ACSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Transient;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.OperationPoint;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.EquationWizard;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.ManageConfigurations;


namespace Melnotro.Simulation.Common.DocumentViews.Repositories
{
    public interface IRepository
    {
        /// <summary>
        /// The launching and verification events use argument types nested inside DataRepository,
        /// so any implementer or subscriber depends on that class for these payloads.
        /// </summary>
        event EventHandler<DataRepository.LaunchAnalysisEventArgs> OnAnalysisLaunching;
        event EventHandler<SimulationResultType> OnAnalysisLaunched;

        /// <summary>
        /// These four events all carry a SimulationResult, so a handler can only tell the action
        /// apart by which event it subscribed to.
        /// </summary>
        event EventHandler<SimulationResult> OnShowResult;
        event EventHandler<SimulationResult> OnRemoveResult;
        event EventHandler<SimulationResult> OnLoadProfile;
        event EventHandler<SimulationResult> OnResultLockChanged;

        event EventHandler<SimulationResultType> OnSaveAnalysisConfigToActiveProfile;

        /// <summary>
        /// Starting verification, successful verification and running all analyses all share
        /// VerificationEventArgs as their payload.
        /// </summary>
        event EventHandler<DataRepository.VerificationEventArgs> OnStartVerification;
        event EventHandler<DataRepository.VerificationEventArgs> OnGetVerificationSuccessful;

        event EventHandler<DataRepository.VerificationEventArgs> OnRunAllAnalyzes;

        event EventHandler<AdvancedSettingsModel> OnUpdateParametricSweepList;

        /// <summary>
        /// This event has no payload, so subscribers must read current values back through
        /// GetProbeDisplayValue or GetProbeDataPoints.
        /// </summary>
        event EventHandler OnUpdateProbeDisplayValues;

        SimulationModel ConstructModel();
        /// <summary>
        /// Each Add method returns the item it created, and each matching Remove method reports
        /// success as a bool instead of throwing.
        /// </summary>
        SimulationSource AddSimulationSource(PreparationModel model, SimSourceType simSourceType);
        bool RemoveSimulationSource(PreparationModel model, SimulationSource simulationSource);
        ProbeSource AddProbe(PreparationModel model, ProbeType probeType);
        /// <summary>
        /// Unlike the other Remove methods, this one takes two probe sources in a single call.
        /// </summary>
        bool RemoveProbeSource(PreparationModel model, ProbeSource probeSource1, ProbeSource probeSource2);

        void StopCurrentAnalysis();
        void RunAllAnalyzes();

        /// <summary>
        /// Every Run method returns void, so callers get no result from the call itself and must
        /// use the events or the result members.
        /// </summary>
        void RunOperationPointAnalysis(OperationPoint operationPoint, SimulationModel simulationModel);
        void RunDCSweepAnalysis(DCSweep dcsweep, SimulationModel simulationModel);
        OutputExpression AddDCSweepOutputExpression(DCSweep model);
        DCSweepParameter AddDCSweepParameter(DCSweep model);
        SweepParameter AddSweepParameter(AdvancedSettingsModel model);
        bool RemoveDCSweepOutputExpression(DCSweep model, OutputExpression expression);

        void RunTransientAnalysis(Transient model, SimulationModel simulationModel);
        OutputExpression AddTransientOutputExpression(Transient model);
        bool RemoveTransientOutputExpression(Transient model, OutputExpression expression);

        void RunACSweepAnalysis(ACSweep model, SimulationModel simulationModel);
        OutputExpression AddACSweepOutputExpression(ACSweep model);
        bool RemoveACSweepOutputExpression(ACSweep model, OutputExpression expression);

        AdvancedSettingsModel ConstructAnalysisSettingsModel(AnalysisSetupModel simulationModel);
        void ApplyAnalysisSettings(AdvancedSettingsModel settings);

        void UpdateParametricSweepList(AdvancedSettingsModel settings);

        bool RemoveDCSweepParameter(DCSweep model, DCSweepParameter parameter);
        bool RemoveSweepParameter(AdvancedSettingsModel model, SweepParameter parameter);

        /// <summary>
        /// Global parameters are added and removed by int index rather than by object, so callers
        /// must keep indices in step with the model's list.
        /// </summary>
        GlobalParameter AddGlobalParameter(AdvancedSettingsModel model, int index);
        bool RemoveGlobalParameter(AdvancedSettingsModel model, int index);

        void ShowResult(SimulationResult result);
        bool CanShowResult(SimulationResult result);
        void LoadProfile(SimulationResult result);
        void RemoveResult(SimulationResult result);
        void LockResult(SimulationResult result);

        string[] GetSimulationWavesList(DataSource source);

        void SetNeedVerification();
        /// <summary>
        /// StartVerification returns a bool, and IsVerificationSuccessful and
        /// BeforeFirstVerification can be queried separately afterwards.
        /// </summary>
        bool StartVerification();
        bool IsDataInValidState();
        bool BeforeFirstVerification();
        bool IsVerificationSuccessful();
        void SetNeedToAutoAssignModels(List<IComponent> components);
        bool NeedToAutoAssignModels();
        void AutoAssignModels();
        void DocumentModified();

        void NavigateToObjectList(SCHInterfaces.ISchDocument document, params object[] items);


        void SetOpDisplayMode(OperationPointDisplayType displayType);

        string GetUnlockedTransientLaunchDate();

        /// <summary>
        /// Probe data is looked up by probe name as a list of float pairs, and GetProbeDisplayValue
        /// returns a string for the same name.
        /// </summary>
        List<Tuple<float, float>> GetProbeDataPoints(string probeName);
        string GetProbeDisplayValue(string probeName);
    }
}
