/*
 * Declares a COM-visible result contract that extends IEDM_AsyncSimpleResult with a group list. It
 * repeats all of that interface's members in their original order and appends a getter and setter
 * for an IInterfaceList.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using rt_basic;

    /// <summary>
    /// The slot order is the IEDM_AsyncResult members, then GetResult and SetResult from the simple
    /// result, then the two group members.
    /// </summary>
    [Guid("983811DA-1E1D-49B6-A8D2-3BD897101551"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_GroupsResult : IEDM_AsyncSimpleResult, IEDM_AsyncResult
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
        IEDM_Result GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_Result argValue);
        /// <summary>
        /// IInterfaceList comes from the rt_basic namespace and is passed as a COM interface
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList GetGroups();
        void SetGroups([MarshalAs(UnmanagedType.Interface)] IInterfaceList argValue);
    }
}
