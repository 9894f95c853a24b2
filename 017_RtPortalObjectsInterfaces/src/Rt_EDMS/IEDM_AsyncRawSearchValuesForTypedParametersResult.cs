/*
 * Declares a COM-visible asynchronous-operation contract carrying an
 * IEDM_RawSearchValuesForTypedParametersResult payload. It repeats the IEDM_AsyncResult members
 * first, then a typed result getter and setter, all as vtable methods.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIUnknown exposes these members through the vtable only, not through IDispatch, so
    /// late-bound clients cannot call them by name.
    /// </summary>
    [Guid("E5C3D2FB-95F6-4580-B05C-EA0E27EC5FDF"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncRawSearchValuesForTypedParametersResult : IEDM_AsyncResult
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
        IEDM_RawSearchValuesForTypedParametersResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RawSearchValuesForTypedParametersResult argValue);
    }
}
