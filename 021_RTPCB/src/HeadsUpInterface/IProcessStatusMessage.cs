/*
 * Declares an IUnknown-based COM interface for reporting the progress of a long operation: status
 * lines, a percentage counter, a stack of messages, and begin, in-process and abort checks. It
 * derives from IProcessStatus, but for an IUnknown-based interface .NET lays out only the members
 * declared here, in order, after the IUnknown slots.
 */
using System;
using System.Runtime.InteropServices;

namespace HeadsUpInterface
{
    [ComVisible(true)]
    [Guid("3FDC20D5-CDEC-4834-9BE5-2E7ACEA63F44")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IProcessStatusMessage : IProcessStatus
    {
        void StatusBox1([In, MarshalAs(UnmanagedType.BStr)] string argS);
        void StatusBox2([In, MarshalAs(UnmanagedType.BStr)] string argS, int argUpdatePeriod);
        /// <summary>
        /// Each StatusBox2 overload takes its own vtable slot in declaration order, with the array
        /// form directly after the single-string form.
        /// </summary>
        void StatusBox2([MarshalAs(UnmanagedType.BStr)] string[] argStrings, int argUpdatePeriod);
        void StatusBox3([In, MarshalAs(UnmanagedType.BStr)] string argS);
        void InitPercent([MarshalAs(UnmanagedType.BStr)] string argS, int argTotalCount);
        void UpdatePercent(int argN);
        void ResetPercent();
        void ClearStatusLine();
        void DisplayStatusLine(IntPtr argBoard);
        void SetStatusMessage(IntPtr argBoard, [In, MarshalAs(UnmanagedType.BStr)] string argS);
        void ResetStatusMessage(IntPtr argBoard);
        [return: MarshalAs(UnmanagedType.BStr)] string GetStatusMessage();
        void PushStatusMessage();
        void PopStatusMessage();
        /// <summary>
        /// Strings cross as BSTR and booleans as one byte (I1) rather than the four-byte Win32
        /// BOOL, so the native side must use the same widths.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool ReadyForUpdate(int argUpdatePeriod);
        void BeginProcess(IntPtr argHandle, [MarshalAs(UnmanagedType.I1)] bool argBShowCancel, int argDelayBeforeShowingHeadsup_ms);
        void BeginProcess_ShowHeadsup(IntPtr argBoard);
        void BeginProcess_ShowHeadsup(IntPtr argHandle, [MarshalAs(UnmanagedType.I1)] bool argBShowCancel, int argDelayBeforeShowingHeadsup_ms);
        [return: MarshalAs(UnmanagedType.I1)] bool InProcess();
        [return: MarshalAs(UnmanagedType.I1)] bool CheckAborted(int argCheckPeriod);
        void DoNotUse_EndProcess_13();
    }
}
