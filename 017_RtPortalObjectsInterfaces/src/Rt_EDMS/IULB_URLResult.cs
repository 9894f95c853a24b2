/*
 * Declares the COM result of an asynchronous request that returns URLs. It has the same status,
 * wait, cancel and record-result members as the other result interfaces here. Its payload,
 * however, is an IStrings collection from RT_CommonInterfaces rather than a list of interfaces.
 */
using RT_CommonInterfaces;

namespace Rt_EDMS
{
    /// <summary>
    /// The IID that QueryInterface matches. The interface is IUnknown-based, so its vtable follows
    /// the declaration order.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9BEB20B4-7089-4476-AD3D-1E5253438433")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IULB_URLResult : IEDM_AsyncBasicResult
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        /// <summary>
        /// argSeconds is the wait limit in seconds, and the result comes back as a one-byte
        /// boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_Result GetOutput();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();
        void SetResult([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_RecordResultList argValue);
        /// <summary>
        /// The URLs are exchanged only as a whole IStrings collection, since this interface has no
        /// per-index URL accessor; SetURLs takes that collection from the producing side.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IStrings GetURLs();
        void SetURLs([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IStrings argValue);
    }
}
