/*
 * Defines the string keys and fixed values used to read and write settings in a simulation
 * configuration string, grouped by analysis, plus the display names of the integration methods.
 * The dashboard config manager passes these keys to Utils helpers. It switches analysis keys such
 * as OP_Analysis, TRAN_Analysis, DC_Analysis and AC_Analysis between True and False, stores the
 * data source under SheetsToNetlist, and stamps LaunchDate on each save. Keys are matched by their
 * text, so configs already written with an old key text would no longer match if a value here
 * changed.
 */
using System.Collections.Generic;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Config
{
    public static class Consts
    {
        /// <summary>
        /// Flags are written as these exact strings. DisableAllAnalyzes writes False into every
        /// analysis key it clears, and EnableAnalysis writes True into the one it selects.
        /// </summary>
        public const string True = "True";
        public const string False = "False";
        // operation point analysis
        public const string OpAnalysis = "OP_Analysis";
        public const string OpDisplayTypeVoltage = "Voltage";
        public const string OpDisplayTypeCurrent = "Current";
        public const string OpDisplayTypePower = "Power";
        // transfer function analysis
        public const string TfAnalysis = "TF_Analysis";
        public const string TfEnabled = "TF_Enabled";
        public const string TfSource = "TF_Source";
        public const string TfReference = "TF_Reference";
        // pole-zero analysis
        public const string PzAnalysis = "PZ_Analysis";
        public const string PzEnabled = "PZ_Enabled";
        public const string PzInputNode = "PZ_Node1";
        public const string PzInputRefNode = "PZ_Node2";
        public const string PzOutputNode = "PZ_Node3";
        public const string PzOutputRefNode = "PZ_Node4";
        public const string PzAnalType = "PZ_AnalType";
        public const string PzAnalTypePoles = "POL";
        public const string PzAnalTypeZeros = "ZER";
        public const string PzAnalTypePolesAndZeros = "PZ";
        public const string PzTfType = "PZ_TfType";
        public const string PzTfTypeVoltage = "VOL";
        public const string PzTfTypeCurrent = "CUR";
        // DC Sweep Analysis
        public const string DcAnalysis = "DC_Analysis";
        public const string DcPrimarySource = "DC_PrimarySource";
        public const string DcPrimaryStart = "DC_PrimaryStart";
        public const string DcPrimaryStop = "DC_PrimaryStop";
        public const string DcPrimaryStep = "DC_PrimaryStep";
        public const string DcEnableSecondary = "DC_EnableSecondary";
        public const string DcSecondarySource = "DC_SecondarySource";
        public const string DcSecondaryStart = "DC_SecondaryStart";
        public const string DcSecondaryStop = "DC_SecondaryStop";
        public const string DcSecondaryStep = "DC_SecondaryStep";
        public const string DcCustomEnabledN = "DC_CustomEnabled";
        public const string DcCustomSourceN = "DC_CustomSource";
        public const string DcCustomStartN = "DC_CustomStart";
        public const string DcCustomStopN = "DC_CustomStop";
        public const string DcCustomStepN = "DC_CustomStep";
        public const string DcVariableEnabledN = "DC_VariableEnabled";
        public const string DcVariableN = "DC_Variable";
        public const string DcVariablePlotN = "DC_VariablePlot";
        // AC Small Signal Analysis
        public const string AcAnalysis = "AC_Analysis";
        public const string AcStartFrequency = "AC_StartFrequency";
        public const string AcStopFrequency = "AC_StopFrequency";
        public const string AcTestPoints = "AC_TestPoints";
        public const string AcVariableEnabledN = "AC_VariableEnabled";
        public const string AcVariableN = "AC_Variable";
        public const string AcVariablePlotN = "AC_VariablePlot";
        public const string AcSweepType = "AC_SweepType";
        /// <summary>
        /// These three sweep codes have the same text as the parameter sweep codes LIN, DEC and OCT
        /// declared further down.
        /// </summary>
        public const string AcSweepTypeLinear = "LIN";
        public const string AcSweepTypeDecade = "DEC";
        public const string AcSweepTypeOctave = "OCT";
        // Noise Analysis
        public const string NoiseAnalysis = "Noise_Analysis";
        public const string NoiseEnabled = "Noise_Enabled";
        public const string NoiseSource = "Noise_Source";
        public const string NoiseOutput = "Noise_Output";
        public const string NoiseReference = "Noise_Reference";
        public const string NoiseStart = "Noise_Start";
        public const string NoiseStop = "Noise_Stop";
        public const string NoiseTestPoints = "Noise_TestPoints";
        public const string NoisePointsPerSummary = "Noise_PointsPerSummary";
        public const string NoiseSweepType = "Noise_SweepType";
        // Transient Analysis
        public const string TranAnalysis = "TRAN_Analysis";
        public const string TranStartTime = "TRAN_StartTime";
        public const string TranStopTime = "TRAN_StopTime";
        public const string TranStepTime = "TRAN_StepTime";
        public const string TranMaxStepTime = "TRAN_MaxStepTime";
        public const string TranUseInitialConditions = "TRAN_UseInitialConditions";
        public const string TranAlwaysSetDefaults = "TRAN_AlwaysSetDefaults";
        public const string TranVariableEnabledN = "TRAN_VariableEnabled";
        public const string TranVariableN = "TRAN_Variable";
        public const string TranVariablePlotN = "TRAN_VariablePlot";
        // Transient Analysis Fourier
        public const string TranFourierAnalysis = "TRAN_FourierAnalysis";
        public const string TranFourierEnabled = "TRAN_FourierEnabled";
        public const string TranFourierFundFreq = "TRAN_FourierFundFreq";
        public const string TranFourierNumHarmonics = "TRAN_FourierNumHarmonics";
        // Temperature Sweep
        public const string TempSweepAnalysis = "TempSweep_Analysis";
        public const string TempSweepStart = "TempSweep_Start";
        public const string TempSweepStop = "TempSweep_Stop";
        public const string TempSweepStep = "TempSweep_Step";
        // Parameter Sweep
        public const string ParamSweepAnalysis = "ParamSweep_Analysis";
        public const string ParamSweepParameter1 = "ParamSweep_Parameter1";
        public const string ParamSweepType1 = "ParamSweep_Type1";
        public const string ParamSweepStart1 = "ParamSweep_Start1";
        public const string ParamSweepStop1 = "ParamSweep_Stop1";
        public const string ParamSweepStep1 = "ParamSweep_Step1";
        /// <summary>
        /// The constant name and its key text differ. Code refers to it as ParamSweepRelative1,
        /// while the stored config holds ParamSweep_SweepType1. The same holds for
        /// ParamSweepRelative2.
        /// </summary>
        public const string ParamSweepRelative1 = "ParamSweep_SweepType1";
        public const string ParamSweepSecondaryEnabled = "ParamSweep_SecondaryEnabled";
        public const string ParamSweepParameter2 = "ParamSweep_Parameter2";
        public const string ParamSweepType2 = "ParamSweep_Type2";
        public const string ParamSweepStart2 = "ParamSweep_Start2";
        public const string ParamSweepStop2 = "ParamSweep_Stop2";
        public const string ParamSweepStep2 = "ParamSweep_Step2";
        public const string ParamSweepRelative2 = "ParamSweep_SweepType2";
        public const string ParamSweepCustomEnabledN = "ParamSweep_CustomEnabled";
        public const string ParamSweepCustomParameterN = "ParamSweep_CustomParameter";
        public const string ParamSweepCustomTypeN = "ParamSweep_CustomType";
        public const string ParamSweepCustomStartN = "ParamSweep_CustomStart";
        public const string ParamSweepCustomStopN = "ParamSweep_CustomStop";
        public const string ParamSweepCustomStepN = "ParamSweep_CustomStep";
        public const string ParamSweepTypeLinear = "LIN";
        public const string ParamSweepTypeDecade = "DEC";
        public const string ParamSweepTypeOctave = "OCT";
        public const string ParamSweepTypeList = "LIST";
        // Monte Carlo Analysis
        public const string MonteCarloAnalysis = "MonteCarlo_Analysis";
        public const string MonteCarloNumberOfRuns = "MonteCarlo_NumberOfRuns";
        public const string MonteCarloSeed = "MonteCarlo_Seed";
        public const string MonteCarloResistorTolerance = "MonteCarlo_ResistorTolerance";
        public const string MonteCarloCapacitorTolerance = "MonteCarlo_CapacitorTolerance";
        public const string MonteCarloDistributionType = "MonteCarlo_DistributionType";
        public const string MonteCarloDistributionTypeUniform = "UNIFORM";
        public const string MonteCarloDistributionTypeGauss = "GAUSS";
        public const string MonteCarloDistributionTypeWorst = "WORST";
        // project config
        public const string SimulationName = "SimulationName";
        /// <summary>
        /// AddAdvancedSettingsToConfig sets this key to True on every config it fills.
        /// </summary>
        public const string OldCfgLoaded = "OldCfgLoaded";
        public const string SimViewSetup = "SimViewSetup";
        /// <summary>
        /// This is a value, not a key. AddAdvancedSettingsToConfig stores it under SimViewSetup.
        /// </summary>
        public const string SimViewSetupShowActiveSignalsProbes = "ShowActiveSignalsProbes";
        public const string OptionMethod = "OPTION_Method";
        public const string OptionDigitalSupplyVCC = "OPTION_DVCC";
        public const string OptionDigitalSupplyVDD = "OPTION_DVDD";
        public const string OptionPrefix = "OPTION_";
        public const string OptionFlagYes = "YES";
        public const string OptionFlagSet = "1";
        public const string OptionFlagReset = "0";
        public const string AnalysesDataSavedIndex = "AnalysesDataSavedIndex";
        public const string AnalysesDataSavedIndexSaveAllVoltagesCurrentsPowers = "2";
        public const string AnalysesDataSavedIndexSaveActiveSignalsAndProbes = "4";
        /// <summary>
        /// This key holds the data source. LoadDashboardConfig maps "0" to DataSource.Document,
        /// ignoring case, and maps any other value, including a missing one, to DataSource.Project.
        /// </summary>
        public const string SheetsToNetlist = "SheetsToNetlist";
        public const string SheetsToNetlistDocument = "0";
        public const string SheetsToNetlistProject = "1";
        // sim parameters
        public const string VariableN = "Variable";
        public const string VariablePlotN = "VariablePlot";
        public const string TempLegacy = "Option[TEMP]"; // backward compatibility
        public const string Temp = "Temp";
        // other
        public const string MixedSimConfigProfile = "Mixed Sim Configuration";
        /// <summary>
        /// AddLaunchDateToConfig writes the current time under this key each time an analysis
        /// config is saved to the active profile.
        /// </summary>
        public const string LaunchDate = "LaunchDate";
        /// <summary>
        /// Maps the six listed integration methods to the text shown for them. An enum member that
        /// is not listed has no entry.
        /// </summary>
        public static readonly Dictionary<IntegrationMethodType, string> OptionMethodName = new Dictionary<IntegrationMethodType, string>
        {
            {IntegrationMethodType.Trapezoidal, "Trapezoidal"},
            {IntegrationMethodType.Gear2, "Gear 2"},
            {IntegrationMethodType.Gear3, "Gear 3"},
            {IntegrationMethodType.Gear4, "Gear 4"},
            {IntegrationMethodType.Gear5, "Gear 5"},
            {IntegrationMethodType.Gear6, "Gear 6"},
        };
    }
}
