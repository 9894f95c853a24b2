/*
 * Declares the COM result object for an asynchronous request that yields revision naming schemes.
 * A caller checks IsDone or blocks in WaitUntilDone, can call CancelCallback, and then reads the
 * outcome through GetOutput or GetResult. The schemes themselves come either as a whole list or
 * through the first-item and by-GUID helpers. Setters for the record result and the scheme list
 * let the producing side fill the same object the caller reads.
 */
using rt_basic;

namespace Rt_EDMS
{
    /// <summary>
    /// This GUID is the IID that native callers query for. The interface is IUnknown-based, so the
    /// declaration order below fixes its vtable slots.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C1C86BF6-A384-4EE9-9870-CBCC8BD7A2FE")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IULB_RevisionNamingSchemesResult : IEDM_AsyncBasicResult
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();
        void CancelCallback();
        /// <summary>
        /// WaitUntilDone takes its timeout in seconds and returns a one-byte boolean, which callers
        /// should check instead of assuming the request has finished.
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
        /// GetRevisionNamingSchemes returns an untyped IInterfaceList from rt_basic. The two
        /// methods below return IULB_RevisionNamingScheme directly.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IInterfaceList GetRevisionNamingSchemes();
        void SetRevisionNamingSchemes([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IInterfaceList argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_RevisionNamingScheme GetFirstRevisionNamingScheme();
        /// <summary>
        /// Selects one scheme by the GUID string passed in argGUID, marshaled in as a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_RevisionNamingScheme GetRevisionNamingSchemeByGUID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
    }
}
