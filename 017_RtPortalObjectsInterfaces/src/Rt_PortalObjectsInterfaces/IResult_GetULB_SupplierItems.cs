/*
 * Declares the COM contract for a result with a success flag, message and execution date, plus a
 * list of IULB_SupplierItem records. The list is filled through AddRecords and read through
 * GetRecordsCount and GetRecords.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E4A53049-54B0-45BF-9527-812CBFFE4BF1")]
    public interface IResult_GetULB_SupplierItems : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        /// <summary>
        /// Strings cross the boundary as BSTRs. Under COM rules a returned BSTR is allocated by the
        /// callee and released by the caller, and the interop marshaler does both on the managed
        /// side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] [In] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] [In] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_SupplierItem GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
