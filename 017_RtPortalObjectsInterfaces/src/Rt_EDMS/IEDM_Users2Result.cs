/*
 * COM contract for an asynchronous result whose payload is a user collection typed as
 * RT_CommonInterfaces.IInterfaces. Callers can poll IsDone or block in WaitUntilDone, then read
 * GetResult and GetUsers.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("55813FE6-BC52-41BF-B2F7-593A442A720B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDM_Users2Result : IEDM_AsyncSimpleResult
    {
        /// <summary>
        /// IUnknown-based interop interfaces do not inherit vtable slots, so the
        /// IEDM_AsyncSimpleResult members are repeated here with new, in the base's order, ahead of
        /// the members this interface adds.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_AsyncContext GetContext();
        new void CancelCallback();
        /// <summary>
        /// The boolean is marshaled as a single byte (I1), not as a four-byte Win32 BOOL, so the
        /// native side must use the same width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool WaitUntilDone([In] int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string VaultGUID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface), In] IEDM_Result argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_CommonInterfaces.IInterfaces GetUsers();
        void SetUsers([MarshalAs(UnmanagedType.Interface), In] RT_CommonInterfaces.IInterfaces argValue);
    }
}
