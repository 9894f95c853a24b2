/*
 * COM-visible asynchronous result contract whose GetResult and SetResult carry a file result. The
 * vtable follows declaration order, so the shared status members must stay ahead of the typed
 * pair.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("C4351C32-C73F-4A8D-BFBD-3FA2435D7F28")]
    public interface IEDM_AsyncFileResult: IEDM_AsyncResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        /// <summary>
        /// The result is marshaled as a one-byte boolean, and argSeconds is a plain 32-bit integer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_FileResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)]IEDM_FileResult argValue);
    }
}
