/*
 * COM contract for an asynchronous result that carries a user list typed as
 * rt_basic.IInterfaceList. Its slot layout matches IEDM_Users2Result except for that list type, so
 * the two are not interchangeable across the native boundary.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("983811DA-1E1D-49B6-A8D2-3BD897101551")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IEDM_UsersResult : IEDM_AsyncSimpleResult
    {
        /// <summary>
        /// The redeclared inherited members must stay in this order, because position in the
        /// vtable, not name, binds each one to its native implementation.
        /// </summary>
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
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface), In] IEDM_Result argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetUsers();
        void SetUsers([MarshalAs(UnmanagedType.Interface), In] rt_basic.IInterfaceList argValue);
    }
}
