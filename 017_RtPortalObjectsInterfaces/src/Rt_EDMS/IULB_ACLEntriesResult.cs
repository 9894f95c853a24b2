/*
 * COM contract for an asynchronous result whose payload is a list of ACL entries typed as
 * rt_basic.IInterfaceList. Its slot layout matches IEDM_UsersResult apart from the names of the
 * list accessors.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("EC39BE11-E686-4630-B32C-FE56A6948D78")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IULB_ACLEntriesResult : IEDM_AsyncSimpleResult
    {
        [return: MarshalAs(UnmanagedType.I1)]
        new bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_AsyncContext GetContext();
        new void CancelCallback();
        [return: MarshalAs(UnmanagedType.I1)]
        new bool WaitUntilDone([In] int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        new IEDM_Result GetOutput();
        [return: MarshalAs(UnmanagedType.BStr)]
        new string VaultGUID();
        /// <summary>
        /// GetResult and SetResult sit directly after the redeclared base members. The ACL entry
        /// getter and setter must follow them so that native callers reach each one by position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface), In] IEDM_Result argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetACLEntries();
        void SetACLEntries([MarshalAs(UnmanagedType.Interface), In] rt_basic.IInterfaceList argValue);
    }
}
