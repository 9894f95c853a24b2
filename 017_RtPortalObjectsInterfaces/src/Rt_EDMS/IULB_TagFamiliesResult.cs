/*
 * Declares the COM result object for an asynchronous request that yields tag families. It has the
 * same status, wait, cancel, output and record-result members as the other result interfaces here.
 * The payload is an IInterfaceList of families, with helpers that return the first family or one
 * chosen by GUID. SetResult and SetTagFamilies let the producer fill the object that callers later
 * read.
 */
using rt_basic;

namespace Rt_EDMS
{
    /// <summary>
    /// This IID identifies the tag families result interface to QueryInterface. Because the
    /// interface is IUnknown-based, its methods are bound by slot in the order declared below.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("53222C73-E671-4162-A4F0-6B543D7DC758")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IULB_TagFamiliesResult : IEDM_AsyncBasicResult
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        /// <summary>
        /// argSeconds is a timeout in seconds, and the one-byte boolean return reports how the wait
        /// ended.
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
        /// The families list is untyped, so each entry has to be queried for IULB_TagFamily.
        /// GetFirstTagFamily and GetTagFamilyByGUID return that interface directly.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IInterfaceList GetTagFamilies();
        void SetTagFamilies([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IInterfaceList argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_TagFamily GetFirstTagFamily();
        /// <summary>
        /// Takes the family GUID as an in-only BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_TagFamily GetTagFamilyByGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
    }
}
