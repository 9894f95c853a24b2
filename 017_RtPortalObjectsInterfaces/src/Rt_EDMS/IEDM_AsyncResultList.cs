/*
 * Declares a COM-visible collection contract over IEDM_AsyncResult items. It offers indexed
 * access, a count, add, remove and membership checks, and group-wide waiting and cancelling.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("A270B1DA-23CC-454A-A356-537B85415990"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncResultList
    {
        /// <summary>
        /// The index travels as a 32-bit int; nothing here states its base or its valid range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_AsyncResult GetResult(int argi);
        int GetResultCount();
        void Add([MarshalAs(UnmanagedType.Interface)] IEDM_AsyncResult argResult);
        void Remove([MarshalAs(UnmanagedType.Interface)] IEDM_AsyncResult argResult);
        /// <summary>
        /// The membership answer is marshalled as a one-byte bool, like WaitUntilDone below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsResult([MarshalAs(UnmanagedType.Interface)] IEDM_AsyncResult argResult);
        void CancelAllCallbacks();
        void CancelAndClearAll();
        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        void CancelAllRequests();
    }
}
