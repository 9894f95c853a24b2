/*
 * Defines the common COM contract that the typed asynchronous result interfaces repeat first. It
 * covers completion checks, waiting, cancelling the callback, the context and output, and a vault
 * GUID string.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("13F81CCD-E5F2-48EF-8328-4AA242EC0C63"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_AsyncResult
    {
        /// <summary>
        /// I1 marshals the bool as a single byte rather than the default four-byte Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        [return: MarshalAs(UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Result GetOutput();
        /// <summary>
        /// Returned to unmanaged callers as a COM BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();
    }
}
