/*
 * Declares a COM-visible result contract derived from IEDM_AsyncBasicResult. Its typed payload is
 * an IEDM_RecordResultList, and it adds a 32-bit item count with a getter and setter.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declaration order sets the vtable slots, so the count members must stay after SetResult.
    /// </summary>
    [Guid("9D6D2785-14CF-4B48-AEE7-DEEC545EE92B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_ItemsCountResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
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
        IEDM_RecordResultList GetResult();
        void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);
        /// <summary>
        /// The count is a plain 32-bit int with no marshalling attribute, and no range is stated.
        /// </summary>
        int GetItemsCount();
        void SetItemsCount(int argValue);
    }
}
