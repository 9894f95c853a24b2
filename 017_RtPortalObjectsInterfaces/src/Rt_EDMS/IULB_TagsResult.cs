/*
 * Declares the COM result object for an asynchronous request that yields tags, following the same
 * pattern as the other result interfaces. Callers wait with IsDone or WaitUntilDone, read the
 * status through GetOutput and GetResult, and then get the tags as an IInterfaceList or as typed
 * IULB_Tag values. The setters are the producer's side of the same object.
 */
using rt_basic;

namespace Rt_EDMS
{
    /// <summary>
    /// Interface ID for QueryInterface. Since the interface derives from IUnknown, the slot order
    /// comes from the declaration order below.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("5B3A97EA-4DA8-4420-97AB-D328A07C2ED5")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IULB_TagsResult : IEDM_AsyncBasicResult
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        /// <summary>
        /// Blocks for up to argSeconds seconds and returns a one-byte boolean.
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
        /// GetTags returns an untyped list from rt_basic, while GetFirstTag and GetTagByGUID return
        /// IULB_Tag.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IInterfaceList GetTags();
        void SetTags([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IInterfaceList argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_Tag GetFirstTag();
        /// <summary>
        /// argGUID is passed in as a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_Tag GetTagByGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
    }
}
