/*
 * Declares a COM-visible, IUnknown-based contract for an asynchronous operation whose typed
 * payload is an IEDM_RawSearchParametersResult. It adds a typed getter and setter to the members
 * it repeats from IEDM_AsyncResult.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface ID that unmanaged callers bind to. Slot order follows declaration
    /// order, so the repeated base members must stay first and in base order.
    /// </summary>
    [Guid("399DE4E6-D5CE-4F37-BBC8-F23159EACA56"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncRawSearchParametersResult : IEDM_AsyncResult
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
        IEDM_RawSearchParametersResult GetResult();
        /// <summary>
        /// The payload crosses the boundary as a COM interface pointer, with the same type that
        /// GetResult returns.
        /// </summary>
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchParametersResult argValue);
    }
}
