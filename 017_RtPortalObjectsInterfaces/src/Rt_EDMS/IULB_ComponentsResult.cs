/*
 * Declares a COM interface, found by the GUID below, for an asynchronous result that holds a
 * record result list plus a list of components, with lookups for the first component or one by
 * GUID string.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("7A5E10EF-0607-4805-AF8D-0CB19B147F82")]
    [ComVisible(true)]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_ComponentsResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        /// <summary>
        /// The base-interface members are declared again first because COM interop gives inherited
        /// members no vtable slots here, so reordering them shifts every slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDone();

        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();

        void CancelCallback();

        /// <summary>
        /// I1 marshals the boolean as one byte instead of a four-byte BOOL.
        /// </summary>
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
        rt_basic.IInterfaceList GetComponents();

        void SetComponents([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Component GetFirstComponent();

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Component GetComponentByGUID([In] [MarshalAs(UnmanagedType.BStr)] string argGUID);
    }
}
