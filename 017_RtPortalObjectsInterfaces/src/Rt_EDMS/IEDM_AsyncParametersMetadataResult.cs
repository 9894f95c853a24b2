/*
 * COM-visible asynchronous result contract whose GetResult and SetResult carry a
 * parameters-metadata result. The vtable follows declaration order, so the shared status members
 * must stay ahead of the typed pair.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("2911615A-6DA3-40BB-9A9B-197320E6387F")]
    public interface IEDM_AsyncParametersMetadataResult: IEDM_AsyncResult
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
        IEDM_ParametersMetadataResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)]IEDM_ParametersMetadataResult argValue);
    }
}
