#pragma warning disable 1591

namespace Melnotro.ImpedanceCalculator.SimbeorSDK
{
    using System;
    using System.Security;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Bindings for the native simbeor_sdk.dll, one static extern per entry point, with no checks
    /// or wrappers on this side. Strings go out as single-byte ANSI (LPStr), so characters outside
    /// the current code page do not survive the call. Every bool is marshalled as a one-byte value
    /// (I1) to match the native signatures; without it the default four-byte BOOL would be read or
    /// written. Struct parameters passed by ref give the native code a pointer to the caller's
    /// struct, so it can read the struct and fill it in place. Where a ref struct or ref double
    /// stands for an array with a separate count, pass the first element of the array and the count
    /// that matches it. Most creators return a uint handle, most queries return eSimbeorSDKResult,
    /// and a few return bool. Each struct has a matching simbeorsdk_init_* function, so call it
    /// before filling the struct field by field.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>SDK initialization method. Must be called once before any other function</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_initialize")]
        public static extern void simbeorsdk_initialize();

        /// <summary>SDK initialization method. Must be called once before any other function</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_initialize_ex")]
        public static extern void simbeorsdk_initialize_ex([MarshalAs(UnmanagedType.I1)] bool bSetUEH);

        /// <summary>Check whether the SDK is initialized</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_isInitialized")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool simbeorsdk_isInitialized();

        /// <summary>SDK initialization method. Must be called once after all other function callings</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_uninitialize")]
        public static extern void simbeorsdk_uninitialize();

        /// <summary>Clear all memory used by SDK library. The SDK must be reinitialized.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_cleanup")]
        public static extern void simbeorsdk_cleanup();

        /// <summary>Get internal SDK configuration</summary>
        /// <param name="pcfg">pcfg</param>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getSimbeorOptions")]
        public static extern void simbeorsdk_getSimbeorOptions(ref SimbeorSDK_SimbeorOptions_struct pcfg);

        /// <summary>Set internal SDK configuration</summary>
        /// <param name="pcfg">pcfg</param>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setSimbeorOptions")]
        public static extern void simbeorsdk_setSimbeorOptions(ref SimbeorSDK_SimbeorOptions_struct pcfg);

        /// <summary>Get and Set default signal convertors</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_configureDefaultSignals")]
        public static extern void simbeorsdk_configureDefaultSignals(ref SimbeorSDK_SignalConfigurator_struct pcfg);

        /// <summary>
        /// Sets the units the SDK assumes when a value carries none. The struct goes by ref, so the
        /// native side gets the caller's copy. Prepare it with simbeorsdk_init_DefaultUnits first,
        /// so fields the caller leaves alone hold the SDK's defaults rather than zeros.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefaultUnits")]
        public static extern void simbeorsdk_setDefaultUnits(ref SimbeorSDK_DefaultUnits_struct pcfg);

        /// <summary>
        /// Get precision parameters used in internal optimizers.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getOptimizerConfig")]
        public static extern void simbeorsdk_getOptimizerConfig(ref SimbeorSDK_OptimizerConfig_struct pcfg);

        /// <summary>
        /// Set precision parameters used in internal optimizers.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setOptimizerConfig")]
        public static extern void simbeorsdk_setOptimizerConfig(ref SimbeorSDK_OptimizerConfig_struct pcfg);

        /// <summary>
        /// Get Rational Compactor parameters defining conditions when Rational Compactor is called
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getRationalCompactorConfig")]
        public static extern void simbeorsdk_getRationalCompactorConfig(ref SimbeorSDK_RationalCompactorConfig_struct pcfg);

        /// <summary>
        /// Set Rational Compactor parameters defining conditions when Rational Compactor is called
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setRationalCompactorConfig")]
        public static extern void simbeorsdk_setRationalCompactorConfig(ref SimbeorSDK_RationalCompactorConfig_struct pcfg);

        /// <summary>
        /// Get Rational Compactor passivator parameters defining conditions when Rational Compactor passivation is called
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getRationalCompactorPassivatorConfig")]
        public static extern void simbeorsdk_getRationalCompactorPassivatorConfig(ref SimbeorSDK_RationalCompactorPassivatorConfig_struct pcfg);

        /// <summary>
        /// Set Rational Compactor passivator parameters defining conditions when Rational Compactor passivation is called
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setRationalCompactorPassivatorConfig")]
        public static extern void simbeorsdk_setRationalCompactorPassivatorConfig(ref SimbeorSDK_RationalCompactorPassivatorConfig_struct pcfg);

        /// <summary>
        /// Get options for output models (particularly Hspice)
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getOutputModelsConfig")]
        public static extern void simbeorsdk_getOutputModelsConfig(ref SimbeorSDK_OutputModelsConfig_struct pcfg);

        /// <summary>
        /// Set options for output models (particularly Hspice)
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setOutputModelsConfig")]
        public static extern void simbeorsdk_setOutputModelsConfig(ref SimbeorSDK_OutputModelsConfig_struct pcfg);

        /// <summary>Get generl parameters of network solver.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getSolversGeneralConfig")]
        public static extern void simbeorsdk_getSolversGeneralConfig(ref SimbeorSDK_SolversGeneralConfig_struct pcfg);

        /// <summary>Set general parameters of network solver.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setSolversGeneralConfig")]
        public static extern void simbeorsdk_setSolversGeneralConfig(ref SimbeorSDK_SolversGeneralConfig_struct pcfg);

        /// <summary>Get default frequency sweep</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefaultFrequencySweep")]
        public static extern void simbeorsdk_getDefaultFrequencySweep(ref SimbeorSDK_FrequencySweep_struct psweep);

        /// <summary>Set default frequency sweep</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefaultFrequencySweep")]
        public static extern void simbeorsdk_setDefaultFrequencySweep(ref SimbeorSDK_FrequencySweep_struct psweep);

        /// <summary>Get default options for SFS solver</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_SFS_Options")]
        public static extern void simbeorsdk_getDefault_SFS_Options(ref SimbeorSDK_SFS_Options_struct popt);

        /// <summary>Set options for SFS solver</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_SFS_Options")]
        public static extern void simbeorsdk_setDefault_SFS_Options(ref SimbeorSDK_SFS_Options_struct popt);

        /// <summary>Get default values of parameters for 3DML solver</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_3DML_Options")]
        public static extern void simbeorsdk_getDefault_3DML_Options(ref SimbeorSDK_3DML_Options_struct popt);

        /// <summary>Set default values of parameters for 3DML solver</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_3DML_Options")]
        public static extern void simbeorsdk_setDefault_3DML_Options(ref SimbeorSDK_3DML_Options_struct popt);

        /// <summary>Set default values of parameters for 3DTF solver</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_3DTF_Options")]
        public static extern void simbeorsdk_setDefault_3DTF_Options(ref SimbeorSDK_3DTF_Options_struct popt);

        /// <summary>Get default values of parameters for 3DTF solver</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_3DTF_Options")]
        public static extern void simbeorsdk_getDefault_3DTF_Options(ref SimbeorSDK_3DTF_Options_struct popt);

        /// <summary>Get default options for Rational Compactor method</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_RationalCompactor_Options")]
        public static extern void simbeorsdk_getDefault_RationalCompactor_Options(ref SimbeorSDK_RationalCompactor_Options_struct popt);

        /// <summary>Set options for Rational Compactor method</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_RationalCompactor_Options")]
        public static extern void simbeorsdk_setDefault_RationalCompactor_Options(ref SimbeorSDK_RationalCompactor_Options_struct popt);

        /// <summary>Get default options for TD Response Matrix</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_TDResponseMatrix_Options")]
        public static extern void simbeorsdk_getDefault_TDResponseMatrix_Options(ref SimbeorSDK_TDResponseMatrix_Options_struct popt);

        /// <summary>Set options for TD Response Matrix</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_TDResponseMatrix_Options")]
        public static extern void simbeorsdk_setDefault_TDResponseMatrix_Options(ref SimbeorSDK_TDResponseMatrix_Options_struct popt,
            ref SimbeorSDK_MatrixElement_struct pListOfElements, int elementsCount);

        /// <summary>Get default stimulus (aggressor excitation) for TD Response Matrix - Step function</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefaultStimulus_Step")]
        public static extern void simbeorsdk_getDefaultStimulus_Step(ref SimbeorSDK_TDStimulus_Step_struct stm);

        /// <summary>Set default stimulus (aggressor excitation) for TD Response Matrix - Step function</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefaultStimulus_Step")]
        public static extern void simbeorsdk_setDefaultStimulus_Step(ref SimbeorSDK_TDStimulus_Step_struct stm,
            [MarshalAs(UnmanagedType.I1)] bool bGaussian);

        /// <summary>Get default stimulus (aggressor excitation) for TD Response Matrix - Single pulse</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefaultStimulus_Pulse")]
        public static extern void simbeorsdk_getDefaultStimulus_Pulse(ref SimbeorSDK_TDStimulus_Pulse_struct stm);

        /// <summary>Set default stimulus (aggressor excitation) for TD Response Matrix - Single pulse</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefaultStimulus_Pulse")]
        public static extern void simbeorsdk_setDefaultStimulus_Pulse(ref SimbeorSDK_TDStimulus_Pulse_struct stm);

        /// <summary>Get default stimulus (aggressor excitation) for TD Response Matrix - Bit Stream</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefaultStimulus_BitStream")]
        public static extern void simbeorsdk_getDefaultStimulus_BitStream(ref SimbeorSDK_TDStimulus_BitStream_struct stm);

        /// <summary>Set default stimulus (aggressor excitation) for TD Response Matrix - Bit Stream</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefaultStimulus_BitStream")]
        public static extern void simbeorsdk_setDefaultStimulus_BitStream(ref SimbeorSDK_TDStimulus_BitStream_struct stm);

        /// <summary>Get default multiport parameters to output variable</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_MPOutput")]
        public static extern void simbeorsdk_getDefault_MPOutput(ref SimbeorSDK_MultiportParametersToOutput_struct pmptToOutput);

        /// <summary>Get default options for multiport parameters</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_MPProfile")]
        public static extern void simbeorsdk_getDefault_MPProfile(ref SimbeorSDK_MultiportParametersProfile_struct pMultiportParametersProfile);

        /// <summary>Get default profile options for Rational Compactor</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_RCOptions")]
        public static extern void simbeorsdk_getDefault_RCOptions(
            ref SimbeorSDK_RationalCompactor_Options_struct pRationalCompactorOptions);

        /// <summary>Get default profile options for TDResponseMatrix</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_TDRMOptions")]
        public static extern void simbeorsdk_getDefault_TDRMOptions(
            ref SimbeorSDK_TDResponseMatrix_Options_struct pTDResponseMatrixOptions);

        /// <summary>Set default multiport parameters to output variable</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_MPOutput")]
        public static extern void simbeorsdk_setDefault_MPOutput(ref SimbeorSDK_MultiportParametersToOutput_struct pmptToOutput);

        /// <summary>Set default options for multiport parameters</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_MPProfile")]
        public static extern void simbeorsdk_setDefault_MPProfile(ref SimbeorSDK_MultiportParametersProfile_struct pMultiportParametersProfile);

        /// <summary>Set default profile options for Rational Compactor</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_RCOptions")]
        public static extern void simbeorsdk_setDefault_RCOptions(
            ref SimbeorSDK_RationalCompactor_Options_struct pRationalCompactorOptions);

        /// <summary>Set default profile options for TDResponseMatrix</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_TDRMOptions")]
        public static extern void simbeorsdk_setDefault_TDRMOptions(
            ref SimbeorSDK_TDResponseMatrix_Options_struct pTDResponseMatrixOptions,
            ref SimbeorSDK_MatrixElement_struct pListOfElements, int elementsCount);

        /// <summary>
        /// Reads the current default Model File Processor options into the caller's struct, which
        /// the call fills in place.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_ModelFileProcessor_Options")]
        public static extern void simbeorsdk_getDefault_ModelFileProcessor_Options(
            ref SimbeorSDK_ModelFileProcessor_Options_struct popt);

        /// <summary>
        /// Sets the Model File Processor options used from now on. A usual pattern is get, change
        /// some fields, then set, so that fields left alone keep their current values.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_ModelFileProcessor_Options")]
        public static extern void simbeorsdk_setDefault_ModelFileProcessor_Options(
            ref SimbeorSDK_ModelFileProcessor_Options_struct popt);

        /// <summary>
        /// Reads the current default Linear Network Solver options into the caller's struct, which
        /// the call fills in place.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefault_LinearNetworkSolver_Options")]
        public static extern void simbeorsdk_getDefault_LinearNetworkSolver_Options(
            ref SimbeorSDK_LinearNetworkSolver_Options_struct popt);

        /// <summary>
        /// Sets the Linear Network Solver options used from now on. Start from the get call above
        /// or from simbeorsdk_init_LinearNetworkSolver_Options, so that no field stays zeroed by
        /// accident.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefault_LinearNetworkSolver_Options")]
        public static extern void simbeorsdk_setDefault_LinearNetworkSolver_Options(
            ref SimbeorSDK_LinearNetworkSolver_Options_struct popt);

        /// <summary>Get default parameters for AutoLattice</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDefaultAutoLatticeParameters")]
        public static extern void simbeorsdk_getDefaultAutoLatticeParameters(
            ref SimbeorSDK_AutoLatticeParameters_struct autoLattice);

        /// <summary>Set default parameters for AutoLattice</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setDefaultAutoLatticeParameters")]
        public static extern void simbeorsdk_setDefaultAutoLatticeParameters(
            ref SimbeorSDK_AutoLatticeParameters_struct autoLattice);

        /// <summary>Save TDR solution prepared by the SDK. This method generate JavaScript filem which in turn can be opened in the Simbeor 3D Model Explorer.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_saveSolution")]
        public static extern eSimbeorSDKResult simbeorsdk_saveSolution(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszSlnLocation,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszSlnName);

        /// <summary>Load Performance Wizard solution to TDR to examine the solution in a detailed way.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_loadSolution")]
        public static extern eSimbeorSDKResult simbeorsdk_loadSolution(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszSlnCompleteName);

        /// <summary>Method returns last error produced by SDK</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getLastError")]
        public static extern eSimbeorSDKResult simbeorsdk_getLastError();

        /// <summary>Load license for Simbeor library</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setLicense")]
        public static extern eSimbeorSDKResult simbeorsdk_setLicense([In(), MarshalAs(UnmanagedType.LPStr)] string pszLicensePath,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLicenseName);

        /// <summary>Get error message</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getErrorMessage")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool simbeorsdk_getErrorMessage(ref IntPtr pBuffer);

        /// <summary>Save trace messages produced by SDK library including all warning and errors to the file.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_saveTraceMessages")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool simbeorsdk_saveTraceMessages(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszFileName);

        /// <summary>Create new or delete current project and create new.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_projectCreate")]
        public static extern uint simbeorsdk_projectCreate(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            [MarshalAs(UnmanagedType.I1)] bool bWithMaterials,
            [MarshalAs(UnmanagedType.I1)] bool bWithStackup,
            double dSimulationTemperature);

        /// <summary>Delete existing project. Function should be called when project is no longer needed as a holder of data. Otherwise, analysis can produce wrong result.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_projectDelete")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool simbeorsdk_projectDelete([In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName);

        /// <summary>Create dielectric material with constant properties all over the spectrum.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectric")]
        public static extern
        uint simbeorsdk_materialAddDielectric(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dDk,
            double dLT,
            double dFrequency,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra,
            double dWDLowFrequency,
            double dWDHighFrequency);

        /// <summary>
        /// Binds the same entry point as the overload above, but takes pExtra as a raw pointer. C#
        /// cannot pass null through a ref struct parameter, so this form lets a caller pass a
        /// pointer such as IntPtr.Zero or one to memory it marshalled itself. Any pointer passed
        /// here must stay valid for the length of the call.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectric")]
        public static extern
        uint simbeorsdk_materialAddDielectric(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dDk,
            double dLT,
            double dFrequency,
            System.IntPtr pExtra,
            double dWDLowFrequency,
            double dWDHighFrequency);

        /// <summary>Create dielectric material described by Wideband Debye model</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectricWidebandDebye")]
        public static extern
        uint simbeorsdk_materialAddDielectricWidebandDebye(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_DielectricWidebandDebye_struct pProperties,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Create dielectric material described by list of points</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectricByPoints")]
        public static extern
        uint simbeorsdk_materialAddDielectricByPoints(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Dk_LT_struct pPointArray,
            int iPointCount, [MarshalAs(UnmanagedType.I1)] bool bReal,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Create dielectric material described by One Pole Debye Model</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectricOnePoleDebye")]
        public static extern
        uint simbeorsdk_materialAddDielectricOnePoleDebye(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_DielectricOnePoleDebye_struct pProperties,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Create dielectric material described by list of poles</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectricByPoles")]
        public static extern
        uint simbeorsdk_materialAddDielectricByPoles(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Dielectric_PoleResidue_struct pPoleResidueArray,
            int iPoleCount, double dDkAtInfinity,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Create material from two different materials by specified mixture method</summary>
        /// <param name="pszMaterialName">Material name</param>
        /// <param name="type">Volume mixture method </param>
        /// <param name="pszFirstMaterialName">Name of first initial material for mixture</param>
        /// <param name="pszSecondMaterialName">Name of second initial material for mixture</param>
        /// <param name="dVolumeFactor">Factor if set to 0.3  (= 30%) means that 30% of the first material are added to 70% of the second material using mixing method of type </param>
        /// <returns>new material handler</returns>
        /// Mixed materials cannot have roughness. You must always add roughness to initial material and then mix them.
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectricMixture")]
        public static extern
        uint simbeorsdk_materialAddDielectricMixture(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            eSimbeorSDK_MixtureModelType type,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszFirstMaterialName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszSecondMaterialName,
            double dVolumeFactor);

        /// <summary>
        /// Builds an anisotropic dielectric from two materials referred to by name, one for the Z
        /// axis and one for the XY plane, rather than by handle. Both names have to match materials
        /// created earlier through the calls above. Returns a uint handle like the other material
        /// creators.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddDielectricAnisotropic")]
        public static extern
        uint simbeorsdk_materialAddDielectricAnisotropic(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszZAxisMaterialName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszXYPlaneMaterialName);

        /// <summary>Create conductor material with isotropic resistivity</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddConductor")]
        public static extern
        uint simbeorsdk_materialAddConductor(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dRelativeResistivity,
            ref SimbeorSDK_Roughness_struct pRoughness,
            double dTemperatureCoefficient);

        /// <summary>
        /// Binds the same entry point as the overload above, but takes pRoughness as a raw pointer
        /// instead of a ref struct. This lets a caller pass a pointer such as IntPtr.Zero where no
        /// roughness struct is built, which a ref parameter cannot express. Any pointer passed must
        /// stay valid for the length of the call.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddConductor")]
        public static extern
        uint simbeorsdk_materialAddConductor(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dRelativeResistivity,
            System.IntPtr pRoughness,
            double dTemperatureCoefficient);

        /// <summary>Create conductor material with magnetic properties</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddConductorMagnetic")]
        public static extern
        uint simbeorsdk_materialAddConductorMagnetic(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Conductor_struct pConductor,
            ref SimbeorSDK_Roughness_struct pRoughness,
            ref SimbeorSDK_Magnetic_struct pMagnetic);

        /// <summary>Add a level of roughness to the material</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddConductorRoughnessLevel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool
        simbeorsdk_materialAddConductorRoughnessLevel(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dSR,
            double dRF);

        /// <summary>Create resistive surface material with given resistance</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_materialAddResistiveSurface")]
        public static extern
        uint simbeorsdk_materialAddResistiveSurface(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dResistance);

        /// <summary>Get material information represented in list of points of (Dk, LT) pairs.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricPoints")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricPoints(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Dk_LT_struct pPointArray,
            int iPointCount,
            double frqStart,
            double frqStop,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Get loss model for dielectric material.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricLossModel")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricLossModel(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref eSimbeorSDK_PolarizationLossModel pModel);

        /// <summary>Get material information represented by Dk, LT and frequency of measurement</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricSimple")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricSimple(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref double dDk,
            ref double dLT,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Get material information repsented in Widandband Debye model points</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricWidebandDebye")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricWidebandDebye(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_DielectricWidebandDebye_struct pProperties,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Get material information repsented in One Pole Debye model points</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricOnePoleDebye")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricOnePoleDebye(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_DielectricOnePoleDebye_struct pProperties,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Get number of poles for dielectric material</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricPoleCount")]
        public static extern int simbeorsdk_getDielectricPoleCount(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName);

        /// <summary>Get information about poles for dielectric material.</summary>
        /// <param name="pszMaterialName">Material name</param>
        /// <param name="pPoleResidueArray">Array of pointers on poles</param>
        /// <param name="iPoleCount">Number of poles in array. Must be -1.</param>
        /// <param name="dDkAtInfinity">DK at infinity frequency</param>
        /// <param name="pExtra">Additional parameters</param>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricPoles")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricPoles(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Dielectric_PoleResidue_struct pPoleResidueArray,
            int iPoleCount,
            ref double dDkAtInfinity,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Compute Fitted Debye Poles of the material</summary>
        /// <param name="pszMaterialName">Material name</param>
        /// <param name="pPoleArray">Array of complex pole values (double[2] for each)</param>
        /// <param name="pResidueArray">Array of complex residue values (double[2] for each)</param>
        /// <param name="iPoleCount">Number of poles in array. Must be -1.</param>
        /// <param name="dDkAtInfinity">DK at infinity frequency</param>
        /// <param name="pExtra">Additional parameters</param>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getFittedDebyePoles")]
        public static extern eSimbeorSDKResult simbeorsdk_getFittedDebyePoles(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref double pPoleArray,
            ref double pResidueArray,
            int iPoleCount,
            ref double dDkAtInfinity,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Compute Fitted Generic Model Poles of the material</summary>
        /// <param name="pszMaterialName">Material name</param>
        /// <param name="pPoleArray">Array of Poles</param>
        /// <param name="pResidueArray">Array of Residues</param>
        /// <param name="iPoleCount">Number of poles (size of arrays)</param>
        /// <param name="dDkAtInfinity">DK at infinity frequency</param>
        /// <param name="pExtra">Additional parameters</param>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getFittedGenericPoles")]
        public static extern eSimbeorSDKResult simbeorsdk_getFittedGenericPoles(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Complex_struct pPoleArray,
            ref SimbeorSDK_Complex_struct pResidueArray,
            int iPoleCount,
            ref double dDkAtInfinity,
            ref SimbeorSDK_DielectricExtraParameters_struct pExtra);

        /// <summary>Get information about material mixture in model.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getDielectricMixture")]
        public static extern eSimbeorSDKResult simbeorsdk_getDielectricMixture(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref double dVolumeFactor);

        /// <summary>Get conductor electrical parameters from model. It may be resitivity, conductivity or values for generic model.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getConductorProperties")]
        public static extern eSimbeorSDKResult simbeorsdk_getConductorProperties(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Conductor_struct pConductor);

        /// <summary>Get conductor magnetic parameters from model.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getConductorMagnetic")]
        public static extern eSimbeorSDKResult simbeorsdk_getConductorMagnetic(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref SimbeorSDK_Magnetic_struct pMagnetic);

        /// <summary>Get number of roughness levels for conductor mateial</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getConductorRoughnessLevelCount")]
        public static extern int simbeorsdk_getConductorRoughnessLevelCount(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName);

        /// <summary>Get roughness level of conductor mateial</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getConductorRoughnessLevel")]
        public static extern eSimbeorSDKResult simbeorsdk_getConductorRoughnessLevel(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            int iLevel,
            ref SimbeorSDK_Roughness_struct pRoughness);

        /// <summary>Get resistance of ideal resistive material</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getResistiveSurface")]
        public static extern eSimbeorSDKResult simbeorsdk_getResistiveSurface(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            ref double pResistance);

        /// <summary>Change unit of length using as default. By default C++ SDK works with measurments in meters, but application can prefere to work in mils, mm and others.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setStackupLengthUnit")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool simbeorsdk_setStackupLengthUnit(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            eSimbeorSDK_LengthUnit unit);

        /// <summary>Add TransmissionLineSignalLayer signal layer to the stackup information.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddSignal")]
        public static extern uint simbeorsdk_layerAddSignal(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLayerName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszDefaultConductorName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszFillDielectricName,
            double dThickness);

        /// <summary>Add TransmissionLinePlaneLayer plane layer to the stackup information.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddPlane")]
        public static extern uint simbeorsdk_layerAddPlane(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLayerName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszConductorName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszFillDielectricName,
            double dThickness);

        /// <summary>Add NonTransmissionLineLayer layer to the stackup information.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddMedium")]
        public static extern uint simbeorsdk_layerAddMedium(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLayerName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszDielectricName,
            double dThickness);

        /// <summary>Add outer cover to the stackup information. By default, Simbeor recognizes air above the stackup. This function redefines the air.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddCover")]
        public static extern uint simbeorsdk_layerAddCover(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLayerName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszMaterialName,
            double dThickness);

        /// <summary>Add conformal solder mask information to the stackup. Strips in signal layers are covered by mask dielectric.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddConformalSolderMask")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool
        simbeorsdk_layerAddConformalSolderMask(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszDielectricName,
            double dThicknessBetweenStrips,
            double dThicknessOnTopOfStrips);

        /// <summary>Apply tickness of surface finish</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddConductorSurfaceFinish")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool
        simbeorsdk_layerAddConductorSurfaceFinish(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszPlatingConductorName,
            double dThickness);

        /// <summary>
        /// Sets top and bottom roughness of a layer in one call. Both structs go by ref and there
        /// is no IntPtr overload, so both must be supplied even when only one side changes. The
        /// bool result is marshalled as a single byte.
        /// </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerSetRoughnessTopBottom")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool simbeorsdk_layerSetRoughnessTopBottom(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLayerName,
            ref SimbeorSDK_Roughness_struct pRoughnessTop,
            ref SimbeorSDK_Roughness_struct pRoughnessBottom);

        /// <summary>Add a level of roughness to layer</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_layerAddRoughnessLevel")]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool
        simbeorsdk_layerAddRoughnessLevel(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszLayerName,
            [MarshalAs(UnmanagedType.I1)] bool bTop,
            double SR,
            double RF);

        /// <summary>Run Time-domain Resonator (TDR) analyser. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_runTResonatorAnalyzer")]
        public static extern eSimbeorSDKResult simbeorsdk_runTResonatorAnalyzer(
            ref SimbeorSDK_TResonatorData_struct pTResData,
            ref SimbeorSDK_TResonatorResults_struct pTResResults);

        /// <summary>Take computed propagation constants using TDResonator analyzer. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getTResonatorAnalyzer_Gamma")]
        public static extern int simbeorsdk_getTResonatorAnalyzer_Gamma(
            ref SimbeorSDK_TResonatorData_struct pTResData,
            int frqPointCount,
            ref double pFrqStart,
            ref double pFrqStep,
            ref double pValues,
            eSimbeorSDK_PropagationConstantValue value);

        /// <summary>Take computed S-parameters using TDResonator analyzer. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getTResonatorAnalyzer_SParameters")]
        public static extern int simbeorsdk_getTResonatorAnalyzer_SParameters(
            ref SimbeorSDK_TResonatorData_struct pTResData,
            int frqPointCount,
            ref double pFrqStart,
            ref double pFrqStep,
            ref SimbeorSDK_Complex_struct pS21,
            ref SimbeorSDK_Complex_struct pS11);

        /// <summary>Take computed TD Response using TDResonator analyzer. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getTResonatorAnalyzer_TDResponse")]
        public static extern int simbeorsdk_getTResonatorAnalyzer_TDResponse(
            ref SimbeorSDK_TResonatorData_struct pTResData,
            int tdRespPointCount,
            ref double pTimeStep,
            ref double pTDT,
            ref double pTDR,
            ref double pStimulus,
            [MarshalAs(UnmanagedType.I1)] bool bPulse);

        /// <summary>Get number of results from TDResonator analyser</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getTResonatorAnalyzer_PointCount")]
        public static extern eSimbeorSDKResult simbeorsdk_getTResonatorAnalyzer_PointCount(
            ref SimbeorSDK_TResonatorData_struct pTResData, ref int frqPointCount);

        /// <summary>Get actual number of samples in TD Response(SPRD)</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getTResonatorAnalyzer_NumberOfSamples")]
        public static extern eSimbeorSDKResult simbeorsdk_getTResonatorAnalyzer_NumberOfSamples(
            ref SimbeorSDK_TResonatorData_struct pTResData, ref int tdRespPointCount);

        /// <summary>Run Eye-diagram analysis based using eye data and existing TD Response</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_runEyeAnalyzer")]
        public static extern eSimbeorSDKResult simbeorsdk_runEyeAnalyzer(
            ref SimbeorSDK_EyeData_struct pEyeData,
            ref double pTDResponse,
            ref SimbeorSDK_EyeResults_struct pEyeResults);

        /// <summary>Run Eye-diagram analysis based using eye data and existing TD Response</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_runEyeAnalyzerPAM4")]
        public static extern eSimbeorSDKResult simbeorsdk_runEyeAnalyzerPAM4(
            ref SimbeorSDK_EyeData_struct pEyeData,
            ref double pTDResponse,
            ref SimbeorSDK_EyeResultsPAM4_struct pEyeResults);

        /// <summary>Compute spectrum of TD response between limits. Request results to take values.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_runSpectrumAnalyzer")]
        public static extern eSimbeorSDKResult simbeorsdk_runSpectrumAnalyzer(
            ref double pTDResponse, int iTDPointCount,
            double dTimeStep, int iPadding,
            double dFrqBegin, double dFrqEnd, ref int iFrqCount);

        /// <summary>Get spectrum points of signal, e.g. continuous TD Response function obtained from Rational Compactor</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getSignalSpectrum")]
        public static extern eSimbeorSDKResult simbeorsdk_getSignalSpectrum(
            ref double pReal, ref double pImag, int iFrqCount, ref double dFrqBegin, ref double dFrqStep);

        /// <summary>Compute Power Spectral Density Function. Run SpectrumAnalyzer first, and get Power Spectral Density after that.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getPowerSpectralDensity")]
        public static extern eSimbeorSDKResult simbeorsdk_getPowerSpectralDensity(
            ref double pPSD, int iFrqCount, ref double dFrqBegin, ref double dFrqStep);

        /// <summary>Initialize OnePoleDebye structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_DielectricOnePoleDebye")]
        public static extern void simbeorsdk_init_DielectricOnePoleDebye(
            ref SimbeorSDK_DielectricOnePoleDebye_struct pStruct);

        /// <summary>Initialize WidebandDebye structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_DielectricWidebandDebye")]
        public static extern void simbeorsdk_init_DielectricWidebandDebye(
            ref SimbeorSDK_DielectricWidebandDebye_struct pStruct);

        /// <summary>Initialize Dk&amp;LT structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Dk_LT")]
        public static extern void simbeorsdk_init_Dk_LT(ref SimbeorSDK_Dk_LT_struct pStruct);

        /// <summary>Initialize Dielectric_Pole structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Dielectric_PoleResidue")]
        public static extern void simbeorsdk_init_Dielectric_PoleResidue(ref SimbeorSDK_Dielectric_PoleResidue_struct pStruct);

        /// <summary>Initialize DielectricExtraParameters structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_DielectricExtraParameters")]
        public static extern void simbeorsdk_init_DielectricExtraParameters(ref SimbeorSDK_DielectricExtraParameters_struct pStruct);

        /// <summary>Initialize Roughness structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Roughness")]
        public static extern void simbeorsdk_init_Roughness(
            ref SimbeorSDK_Roughness_struct pStruct);

        /// <summary>Initialize Conductor structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Conductor")]
        public static extern void simbeorsdk_init_Conductor(
            ref SimbeorSDK_Conductor_struct pStruct);

        /// <summary>Initialize Magnetic structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Magnetic")]
        public static extern void simbeorsdk_init_Magnetic(
            ref SimbeorSDK_Magnetic_struct pStruct);

        /// <summary>Initialize TLineSingle structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_SingleTLine")]
        public static extern void simbeorsdk_init_SingleTLine(
            ref SimbeorSDK_SingleTLine_struct pStruct);

        /// <summary>Initialize TLineDiff structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_DiffTLine")]
        public static extern void simbeorsdk_init_DiffTLine(
            ref SimbeorSDK_DiffTLine_struct pStruct);

        /// <summary>Initialize TLineSingleZ structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_SingleTLineZResult")]
        public static extern void simbeorsdk_init_SingleTLineZResult(
            ref SimbeorSDK_SingleTLineZResult_struct pStruct);

        /// <summary>Initialize TLineDiffZ structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_DiffTLineZResult")]
        public static extern void simbeorsdk_init_DiffTLineZResult(
            ref SimbeorSDK_DiffTLineZResult_struct pStruct);

        /// <summary>Initialize TLineStrip structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_TLineStrip")]
        public static extern void simbeorsdk_init_TLineStrip(
            ref SimbeorSDK_TLineStrip_struct pStruct);

        /// <summary>Initialize FrequencySweep structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_FrequencySweep")]
        public static extern void simbeorsdk_init_FrequencySweep(
            ref SimbeorSDK_FrequencySweep_struct pStruct);

        /// <summary>Initialize SFS solver options</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_SFS_Options")]
        public static extern void simbeorsdk_init_SFS_Options(ref SimbeorSDK_SFS_Options_struct pStruct);

        ///<summary>This function configures 3DML parameters of the Field Solver Profile to default values</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_3DML_Options")]
        public static extern void simbeorsdk_init_3DML_Options(
            ref SimbeorSDK_3DML_Options_struct pStruct);

        ///<summary>This function configures 3DTF parameters of the Field Solver Profile to default values</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_3DTF_Options")]
        public static extern void simbeorsdk_init_3DTF_Options(
            ref SimbeorSDK_3DTF_Options_struct pStruct);

        ///<summary>Initialize MultiportParametersProfile structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_MultiportParametersProfile")]
        public static extern void simbeorsdk_init_MultiportParametersProfile(
            ref SimbeorSDK_MultiportParametersProfile_struct pStruct);

        ///<summary>Initialize MDXT structure</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_MDXT")]
        public static extern void simbeorsdk_init_MDXT(ref SimbeorSDK_MDXT_struct pStruct, int ioCount);

        ///<summary>Initialize MultiportModelFile structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_MultiportModelFile")]
        public static extern void simbeorsdk_init_MultiportModelFile(ref SimbeorSDK_MultiportModelFile_struct pStruct);

        ///<summary>Initialize ModelFileProcessor_Options structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_ModelFileProcessor_Options")]
        public static extern void simbeorsdk_init_ModelFileProcessor_Options(ref SimbeorSDK_ModelFileProcessor_Options_struct pStruct);

        ///<summary>Initialize TResonatorData structure</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_TResonatorData")]
        public static extern void simbeorsdk_init_TResonatorData(ref SimbeorSDK_TResonatorData_struct pStruct);

        ///<summary>Initialize LinearNetworkSolver_Options structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_LinearNetworkSolver_Options")]
        public static extern void simbeorsdk_init_LinearNetworkSolver_Options(ref SimbeorSDK_LinearNetworkSolver_Options_struct popt);

        ///<summary>Initialize MultiportParametersProfile structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_MPProfile")]
        public static extern void simbeorsdk_init_MPProfile(ref SimbeorSDK_MultiportParametersProfile_struct popt);

        /// <summary>Initialize Stimulus_BitStream structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Stimulus_BitStream")]
        public static extern void simbeorsdk_init_Stimulus_BitStream(
            ref SimbeorSDK_TDStimulus_BitStream_struct stm);

        /// <summary>Initialize Stimulus_Pulse structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Stimulus_Pulse")]
        public static extern void simbeorsdk_init_Stimulus_Pulse(
            ref SimbeorSDK_TDStimulus_Pulse_struct stm);

        ///<summary>Initialize RationalCompactor_Options structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_RationalCompactor_Options")]
        public static extern void simbeorsdk_init_RationalCompactor_Options(ref SimbeorSDK_RationalCompactor_Options_struct stm);

        ///<summary>Initialize TDResponseMatrix_Options structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_TDResponseMatrix_Options")]
        public static extern void simbeorsdk_init_TDResponseMatrix_Options(ref SimbeorSDK_TDResponseMatrix_Options_struct stm);

        /// <summary>Initialize EyeData structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_EyeData")]
        public static extern void simbeorsdk_init_EyeData(ref SimbeorSDK_EyeData_struct stm);

        /// <summary>Initialize Stimulus_Step structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Stimulus_Step")]
        public static extern void simbeorsdk_init_Stimulus_Step(ref SimbeorSDK_TDStimulus_Step_struct dst);

        /// <summary>Initialize MatrixElement structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_MatrixElement")]
        public static extern void simbeorsdk_init_MatrixElement(ref SimbeorSDK_MatrixElement_struct dst);

        ///<summary>Initialize MultiportParametersToOutput structure. </summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_MultiportParametersToOutput")]
        public static extern void simbeorsdk_init_MultiportParametersToOutput(ref SimbeorSDK_MultiportParametersToOutput_struct dst);

        ///<summary>Initialize SimbeorOptions structure.</summary>
        ///<remarks>   Structure is compartible with config_t declared in Config.h</remarks>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_SimbeorOptions")]
        public static extern void simbeorsdk_init_SimbeorOptions(ref SimbeorSDK_SimbeorOptions_struct pStruct);

        ///<summary>Initialize SignalConfigurator structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_SignalConfigurator")]
        public static extern void simbeorsdk_init_SignalConfigurator(ref SimbeorSDK_SignalConfigurator_struct pStruct);

        ///<summary>Initialize DefaultUnits structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_DefaultUnits")]
        public static extern void simbeorsdk_init_DefaultUnits(ref SimbeorSDK_DefaultUnits_struct pStruct);

        ///<summary>Initialize Goal structure.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_init_Goal")]
        public static extern void simbeorsdk_init_Goal(ref SimbeorSDK_Goal_struct pStruct);

        ///<summary>Calculate impedance parameters for single trace transmission line.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_CalcSingleTLine_Z")]
        public static extern
        eSimbeorSDKResult
        simbeorsdk_CalcSingleTLine_Z(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            ref SimbeorSDK_SingleTLine_struct pTLine,
            ref SimbeorSDK_SingleTLineZResult_struct pZResult);

        ///<summary>Calculate width of the single trace transmission line using Zo value.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_CalcSingleTLine_Width")]
        public static extern
        eSimbeorSDKResult
        simbeorsdk_CalcSingleTLine_Width(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            double Zo,
            ref SimbeorSDK_SingleTLine_struct pTLine);

        ///<summary>Calculate impedance parameters for diff transmission line.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_CalcDiffTLine_Z")]
        public static extern
        eSimbeorSDKResult
        simbeorsdk_CalcDiffTLine_Z(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            ref SimbeorSDK_DiffTLine_struct pTLine,
            ref SimbeorSDK_DiffTLineZResult_struct pZResult);

        ///<summary>Calculate width of the diff transmission line using Zdiff value.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_CalcDiffTLine_Width")]
        public static extern
        eSimbeorSDKResult
        simbeorsdk_CalcDiffTLine_Width(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            double Zdiff,
            ref SimbeorSDK_DiffTLine_struct pTLine);

        ///<summary>Calculate spacing of the diff transmission line using Zdiff value.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_CalcDiffTLine_Spacing")]
        public static extern
        eSimbeorSDKResult
        simbeorsdk_CalcDiffTLine_Spacing(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszProjectName,
            double Zdiff,
            ref SimbeorSDK_DiffTLine_struct pTLine);

        ///<summary>Set frequency to calculate approx impedances</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_setZCalcFrequency")]
        public static extern
        eSimbeorSDKResult
        simbeorsdk_setZCalcFrequency(double frq);

        ///<summary>Based on Field Solver Profile model single transmission line</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_modelSingleTLine_SFS")]
        public static extern eSimbeorSDKResult simbeorsdk_modelSingleTLine_SFS(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszModelName,
            ref SimbeorSDK_SingleTLine_struct pTLine,
            ref SimbeorSDK_FrequencySweep_struct pFrqSweep,
            ref SimbeorSDK_SFS_Options_struct pOptions);

        ///<summary>Based on Field Solver Profile model diff transmission line</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_modelDiffTLine_SFS")]
        public static extern eSimbeorSDKResult simbeorsdk_modelDiffTLine_SFS(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszModelName,
            ref SimbeorSDK_DiffTLine_struct pTLine,
            ref SimbeorSDK_FrequencySweep_struct pFrqSweep,
            ref SimbeorSDK_SFS_Options_struct pOptions);

        ///<summary>Finalize and delede model. Not required for transmission line calculations as they create models implicitly.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_modelDelete")]
        public static extern eSimbeorSDKResult simbeorsdk_modelDelete(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszModelName);

        ///<summary>Get number of frequency points associated with model. These are points from sweep prepared before modelling.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getFrequencyPointsCount")]
        public static extern int simbeorsdk_getFrequencyPointsCount(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszModelName);

        ///<summary>Get propagation constants values for mode</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getPropagationConstants")]
        public static extern int simbeorsdk_getPropagationConstants(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszModelName,
            ref double pValues,
            int frqPointCount,
            eSimbeorSDK_PropagationConstantValue value,
            int modeNumber);

        ///<summary>Get characteristic impedance values.</summary>
        [DllImport("simbeor_sdk.dll", EntryPoint = "simbeorsdk_getCharacteristicImpedances")]
        public static extern int simbeorsdk_getCharacteristicImpedances(
            [In(), MarshalAs(UnmanagedType.LPStr)] string pszModelName,
            ref double pValues,
            int frqPointCount,
            eSimbeorSDK_ZoValue value,
            int modeNumber);
    }
}
