/*
 * Declares a COM-visible asynchronous-operation contract whose payload uses the general
 * IEDM_Result type rather than a specialised one. It repeats the IEDM_AsyncResult members first.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("A9B708AF-2FC5-4D95-8BC0-B545B076624C"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncSimpleResult : IEDM_AsyncResult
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
        /// <summary>
        /// Returns the same interface type as GetOutput, but it occupies a separate vtable slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetResult();
        /// <summary>
        /// IEDM_GroupsResult builds on this interface, so these slot positions are fixed for that
        /// interface as well.
        /// </summary>
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_Result argValue);
    }
}
