/*
 * Declares a COM interface, found by the GUID below, for an asynchronous result that pairs a
 * record result list with a list of content types, with lookups for the first one or one by GUID
 * string.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("E125D14E-183A-4992-947F-71062F81657B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ContentTypesResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        /// <summary>
        /// These members repeat the base interfaces in order, since native callers index this
        /// vtable by declaration position.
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

        [return: MarshalAs(UnmanagedType.BStr)]
        string VaultGUID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();

        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetContentTypes();

        void SetContentTypes([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ContentType GetFirstContentType();

        /// <summary>
        /// The GUID argument crosses as a BSTR marked In, so changes made by the callee are not
        /// marshaled back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_ContentType GetContentTypeByGUID([In] [MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
