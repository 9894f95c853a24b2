/*
 * Declares the COM contracts for signal integrity work: an analyser with initialise and refresh
 * calls plus access to a report, indexed result sets, per-net error messages, crosstalk runs and
 * coupled-net searches. It also declares a preferences interface, the report's checks, measured
 * result values, pin models, the implementation files that hold lists of pin models, and
 * server-module factories. Every interface is IUnknown-based with a fixed GUID, so member order is
 * the vtable order the unmanaged side uses. Bools cross as one-byte I1 values and strings as
 * BSTRs. Pin model lists travel through rt_basic.IInterfaceList objects that the caller passes in.
 */
namespace Rt_SignalIntegrity {
    
    
    /// <summary>
    /// Called through an ISiImplementationFile reference, GetType resolves to this string-returning
    /// member, not to object.GetType. Through a reference to the implementing class, the result
    /// depends on how that class implements it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("F1C13A87-DB01-40AA-8016-3E208A0E31BC")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISiImplementationFile {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetType();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTechnology();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPartMapping();
        
        /// <summary>
        /// The In attribute marks each string as input only, so nothing the callee does to it is
        /// copied back to the caller.
        /// </summary>
        void SetType([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetTechnology([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetPartMapping([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// GetPinModels returns nothing and takes the list as its only argument, so any result can
        /// come back only through that caller-owned list object. SetPinModels takes a list of the
        /// same type.
        /// </summary>
        void ClearPinModels();
        
        void GetPinModels([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argPinModelList);
        
        void SetPinModels([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argPinModelList);
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("F784195A-3BCF-4662-BE52-A19C040F6287")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISiModelImplementationDocument {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_IntegratedLibrary.IImplementationFile GetSiModelFile();
        
        /// <summary>
        /// Both methods return a one-byte bool and take argErrorMsg by ref, so the callee can
        /// replace the caller's string as well as returning the flag.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool LinkDocumentToReleaseVault([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argErrorMsg);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ReleaseDocument([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argErrorMsg);
    }
    
    /// <summary>
    /// Each of the six string fields has a Get and Set pair. SetState_FromParameters and
    /// GetState_AsParameters move the whole state as a single BSTR parameter string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("AAEACD7C-37F2-4771-B4F0-DBEFB77BCAE3")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISiPinModel {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDesignator();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDirection();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTechnology();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetModel();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetInputModel();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOutputModel();
        
        void SetDesignator([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetDirection([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetTechnology([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetModel([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetInputModel([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetOutputModel([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_FromParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_AsParameters();
    }
    
    /// <summary>
    /// The DoNotUse members take no arguments and return nothing. Their order fixes slot positions:
    /// the seventeen numbered 0 to 16 follow list operations, and the last two follow by-designator
    /// and plain pin model lookups. Deleting or reordering any of them moves every later slot.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("F0D48E58-CE88-4261-B1F8-E980D45741AA")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISiPinModelList : rt_basic.IInterfaceList {
        
        void DoNotUse_Get_0();
        
        void DoNotUse_GetCapacity_1();
        
        void DoNotUse_GetCount_2();
        
        void DoNotUse_Put_3();
        
        void DoNotUse_SetCapacity_4();
        
        void DoNotUse_SetCount_5();
        
        void DoNotUse_Clear_6();
        
        void DoNotUse_Delete_7();
        
        void DoNotUse_Exchange_8();
        
        void DoNotUse_First_9();
        
        void DoNotUse_IndexOf_10();
        
        void DoNotUse_Add_11();
        
        void DoNotUse_Insert_12();
        
        void DoNotUse_Last_13();
        
        void DoNotUse_Remove_14();
        
        void DoNotUse_Lock_15();
        
        void DoNotUse_Unlock_16();
        
        void DoNotUse_GetPinModelByDesignator_0();
        
        void DoNotUse_GetPinModel_1();
    }
    
    /// <summary>
    /// Result sets are reached through an int index passed to GetResultSet, alongside the int from
    /// GetResultCount. The analyser's report comes back as a separate interface pointer from
    /// GetSignalIntegrityReport.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("A163447F-B13F-4FFA-8C03-932BEF09A380")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalIntegrityAnalyser {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Initialise();
        
        void Refresh();
        
        void GenerateScreeningData([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNetClass);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_SignalIntegrity.ISignalIntegrityReport GetSignalIntegrityReport();
        
        int GetResultCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_SignalIntegrity.ISignalIntegrityResultSet GetResultSet(int argIndex);
        
        /// <summary>
        /// GetPCADBoardHandle returns an IntPtr, whose size follows the process: 4 bytes in 32-bit
        /// and 8 in 64-bit. GetPCBBoardHandle is always a 32-bit int.
        /// </summary>
        int GetPCBBoardHandle();
        
        System.IntPtr GetPCADBoardHandle();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDocumentFileName();
        
        /// <summary>
        /// AddTempComponentMapping keys a parameter string by a unique ID.
        /// ClearTempComponentMappings takes no key, so it cannot target a single mapping.
        /// </summary>
        void AddTempComponentMapping([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argUniqueID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        
        void ClearTempComponentMappings();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool EditPreferences();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanEditSimulatedNetsOptions();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool EditSimulatedNetsOptions([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argFirstTimeOnly);
        
        /// <summary>
        /// Error messages are keyed by net name on the add and query side. ClearErrorMessages takes
        /// no name, so it cannot clear one net's messages alone.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool NetHasErrorMessages([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNetName);
        
        void AddNetErrorMessages([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNetName);
        
        void ClearErrorMessages();
        
        void ShowSelectedErrorMessages();
        
        void ShowNotAnalysedErrorMessages();
        
        /// <summary>
        /// AddToCrosstalk takes result set pointers of the type GetResultSet returns.
        /// ClearCrosstalk takes no argument.
        /// </summary>
        void AddToCrosstalk([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_SignalIntegrity.ISignalIntegrityResultSet argResultSet);
        
        void ClearCrosstalk();
        
        /// <summary>
        /// RunCrosstalk takes a BSTR file name, a TTerminationType, and four doubles named argR1,
        /// argR2, argC and argVCC. It reports its outcome as a one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RunCrosstalk([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argFileName, Rt_SignalIntegrity.TTerminationType argTermType, double argR1, double argR2, double argC, double argVCC);
        
        /// <summary>
        /// Nets are added by name one at a time. FindCoupledNets returns an int, GetCoupledNet
        /// takes an int index, and ClearCoupledCheck takes no argument.
        /// </summary>
        void AddNetForCoupledCheck([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNetName);
        
        int FindCoupledNets();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCoupledNet(int argIndex);
        
        void ClearCoupledCheck();
    }
    
    /// <summary>
    /// Seven flags can be read, but only the warnings and hints flags have setters here, so the
    /// other five are read-only through this interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("E0A7D0CC-DC82-4D29-8303-6051666FB7BC")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalIntegrityPreferences {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetHidePanelFlag();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetMetricFlag();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetDisplayFFTFlag();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetHintsFlag();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetWarningsFlag();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetPlotTitlesFlag();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCrossProbeFlag();
        
        void SetWarningsFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argFlag);
        
        void SetHintsFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argFlag);
    }
    
    /// <summary>
    /// PerformSetupReport takes argShowConfirmDialog as a one-byte bool. It and the four checks
    /// each return a one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("C476F845-71DC-4D09-B7E1-81C2846A5218")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalIntegrityReport {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PerformSetupReport([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argShowConfirmDialog);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckSupplyNets();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckPlaneLayers();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckPartModels();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CheckComponentMappings();
    }
    
    /// <summary>
    /// Every value is a double, and this interface states no unit. Overshoot, undershoot, slope and
    /// flight time are each reported separately for rising and falling edges.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("D5CDC136-A562-46C5-876B-1D7BDAB8790B")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalIntegrityResultSet {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsNetName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        
        double GetAverageImpedance();
        
        double GetMinimumImpedance();
        
        double GetMaximumImpedance();
        
        double GetTopValue();
        
        double GetBaseValue();
        
        double GetMaxOvershootRising();
        
        double GetMaxUndershootRising();
        
        double GetMaxOvershootFalling();
        
        double GetMaxUndershootFalling();
        
        double GetSlopeRising();
        
        double GetFlightTimeRising();
        
        double GetSlopeFalling();
        
        double GetFlightTimeFalling();
    }
    
    /// <summary>
    /// Both slots take a BSTR and return an interface pointer. CreateSiPinModel is the second slot
    /// here but the only slot in ISiSupportServerModule.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("B4CE6EAA-E7B3-4058-8FED-5F735EEB48ED")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISignalIntegrityServerModule {
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_SignalIntegrity.ISiModelImplementationDocument GetSiModelImplementationDocumentByPath([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPath);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_SignalIntegrity.ISiPinModel CreateSiPinModel([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParams);
    }
    
    /// <summary>
    /// These values are what RunCrosstalk takes as argTermType. eNoTermination is 0, so it is what
    /// an unset field holds.
    /// </summary>
    public enum TTerminationType : int {
        
        eNoTermination = 0,
        
        eSerialR = 1,
        
        eParallelRVCC = 2,
        
        eParallelRGND = 3,
        
        eParallelRVCCGND = 4,
        
        eParallelCGND = 5,
        
        eRCGND = 6,
        
        eParallelDiodes = 7,
    }
}
