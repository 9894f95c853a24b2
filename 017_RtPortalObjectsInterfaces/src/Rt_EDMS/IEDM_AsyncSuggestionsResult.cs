/*
 * Declares a COM-visible asynchronous-operation contract whose typed payload is an
 * IEDM_SuggestionsResult. It repeats the IEDM_AsyncResult members in base order and then adds a
 * typed result getter and setter.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The slot layout comes only from the members declared here, so removing a repeated base
    /// member would shift every later slot.
    /// </summary>
    [Guid("9BF6530C-CCF1-48B1-B6AB-9BB2474EA856"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncSuggestionsResult : IEDM_AsyncResult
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
        IEDM_SuggestionsResult GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_SuggestionsResult argValue);
    }
}
