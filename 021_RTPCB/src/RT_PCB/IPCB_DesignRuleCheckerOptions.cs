/*
 * Declares the COM interface for design rule checker options. It covers which rule sets to check,
 * report and external netlist file names, a violation limit and several one-byte on/off switches,
 * plus import and export of these settings through parameter text in a current form, in Version4
 * and Version3 forms, and split into general-option and rules-to-check sections. Member order
 * fixes the vtable slots after IUnknown.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Basic;

namespace RT_PCB
{
    [Guid("D85DCF05-FF4D-4795-90C7-2D15B31F185A")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DesignRuleCheckerOptions : IPCB_AbstractOptions
    {
        TOptionsObjectId GetState_ObjectID();

        void SetState_ObjectID(TOptionsObjectId argOId);

        /// <summary>
        /// Imports take a TUnit along with the text, and the text crosses as a wide-character
        /// buffer taken from the StringBuilder.
        /// </summary>
        void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        /// <summary>
        /// Exports write into the caller's StringBuilder through an LPWStr buffer, so its capacity
        /// has to be set large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        IntPtr I_ObjectAddress();

        TRuleSet GetState_OnLineRuleSetToCheck();

        /// <summary>
        /// I1 makes each bool result a single byte rather than a four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoMakeDRCFile();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoMakeDRCErrorList();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DoSubNetDetails();

        TRuleSet GetState_RuleSetToCheck();

        String GetState_ReportFilename();

        String GetState_ExternalNetListFileName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CheckExternalNetList();

        int GetState_MaxViolationCount();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InternalPlaneWarnings();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_VerifyShortingCopper();

        /// <summary>
        /// [In] ref passes the TRuleSet by address but copies it in only; changes the callee makes
        /// to it are not copied back to the caller.
        /// </summary>
        void SetState_OnLineRuleSetToCheck([In] ref TRuleSet argValue);

        void SetState_DoMakeDRCFile([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DoMakeDRCErrorList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DoSubNetDetails([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_RuleSetToCheck([In] ref TRuleSet argValue);

        void SetState_ReportFilename(String argValue);

        void SetState_ExternalNetListFileName(String argValue);

        void SetState_CheckExternalNetList([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The violation limit is a plain signed int, with no managed-side check on zero or
        /// negative values.
        /// </summary>
        void SetState_MaxViolationCount(int argValue);

        void SetState_InternalPlaneWarnings([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_VerifyShortingCopper([MarshalAs(UnmanagedType.I1)] bool argValue);

        void Export_ToParameters_GeneralOptions([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Export_ToParameters_RulesToCheck([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Export_ToParameters_RulesToCheck_Version3([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Import_FromParameters_GeneralOptions([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);

        void Import_FromParameters_RulesToCheck([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParameters);
    }
}
