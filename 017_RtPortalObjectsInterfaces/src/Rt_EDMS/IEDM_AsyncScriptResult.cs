/*
 * Declares a COM-visible asynchronous-operation contract whose typed payload is an
 * IEDM_ScriptResult. It repeats the IEDM_AsyncResult members in base order and then adds a typed
 * getter and setter.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The repeated members keep the base vtable slots first, so the object can also be used as an
    /// IEDM_AsyncResult.
    /// </summary>
    [Guid("7C3128AE-C78E-43C8-B242-1425C119AAAD"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncScriptResult : IEDM_AsyncResult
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
        IEDM_ScriptResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_ScriptResult argValue);
    }
}
