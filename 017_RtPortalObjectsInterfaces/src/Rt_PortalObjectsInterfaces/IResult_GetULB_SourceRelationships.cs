/*
 * Declares the COM contract for a result carrying success, message and execution date, plus a list
 * of IULB_SourceRelationship records. AddRecords fills the list, and GetRecordsCount with
 * GetRecords reads it back.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3212F769-15E2-44B2-90E4-3D5B025CFAE0")]
    public interface IResult_GetULB_SourceRelationships : IPRT_Result, IPortalObject
    {
        /// <summary>
        /// The base-interface members are declared again here because COM interop does not carry
        /// base methods into a derived IUnknown interface's vtable. Listing them first places them
        /// in this interface's leading slots.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argSerializable);
        IntPtr ObjectAddress();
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
        IULB_SourceRelationship GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
