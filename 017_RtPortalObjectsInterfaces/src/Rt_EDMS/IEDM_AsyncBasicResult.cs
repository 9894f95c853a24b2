/*
 * COM-visible asynchronous result contract whose GetResult and SetResult carry a record result
 * list. Native callers see its methods in declaration order, so the shared members must stay ahead
 * of the typed pair.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("FFFF004F-143E-4D4B-9A4E-F21497C617EC")]
    public interface IEDM_AsyncBasicResult: IEDM_AsyncResult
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
        IEDM_RecordResultList GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)]IEDM_RecordResultList argValue);
    }
}
