/*
 * Declares a COM-visible asynchronous-operation contract whose typed payload is an
 * IEDM_RawSearchResult. It repeats the IEDM_AsyncResult members and then adds a typed result
 * getter and setter.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// An IUnknown-based interop interface builds its vtable only from its own declarations, so the
    /// base members are repeated here in their original order.
    /// </summary>
    [Guid("A001F90B-4BE0-40D4-8247-C83996D8C2A5"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncRawSearchResult : IEDM_AsyncResult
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
        IEDM_RawSearchResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchResult argValue);
    }
}
