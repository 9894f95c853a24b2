/*
 * Declares the COM contract for a result that reports success, a message and an execution date and
 * holds a list of IULB_SupplierItemDocument records. The list is managed through the Records
 * count, get, clear, add and delete methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7A110BFE-A7A7-4891-ADEE-C0999D327A0D")]
    public interface IResult_GetULB_SupplierItemDocuments : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the flag as a single byte, not as a four-byte Win32 BOOL or a
        /// two-byte VARIANT_BOOL. The native side must use a one-byte type.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)] [In] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_SupplierItemDocument GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
