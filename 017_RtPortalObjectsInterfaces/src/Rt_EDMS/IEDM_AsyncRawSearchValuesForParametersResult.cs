/*
 * Declares a COM-visible asynchronous-operation contract carrying an
 * IEDM_RawSearchValuesForParametersResult payload. It repeats every IEDM_AsyncResult member in
 * base order, then appends GetResult and SetResult typed to that payload.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Changing this Guid or reordering members breaks unmanaged callers that were compiled against
    /// the existing interface ID and slot layout.
    /// </summary>
    [Guid("20E87D6A-6B8D-4055-BC97-218E97A0F2C6"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncRawSearchValuesForParametersResult : IEDM_AsyncResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_RawSearchValuesForParametersResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchValuesForParametersResult argValue);
    }
}
