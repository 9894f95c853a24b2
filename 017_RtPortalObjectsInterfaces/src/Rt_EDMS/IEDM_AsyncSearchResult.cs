/*
 * Declares a COM-visible asynchronous-operation contract whose typed payload is an
 * IEDM_SearchResult. It repeats the IEDM_AsyncResult members, then adds a typed getter and setter
 * for the payload.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// New members must be appended after SetResult, because slots are assigned in declaration
    /// order.
    /// </summary>
    [Guid("3F552F6B-23AE-45DB-89FE-3F26C1DB2131"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncSearchResult : IEDM_AsyncResult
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
        IEDM_SearchResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_SearchResult argValue);
    }
}
