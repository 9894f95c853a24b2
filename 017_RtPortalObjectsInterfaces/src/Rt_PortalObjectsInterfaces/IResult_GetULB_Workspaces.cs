/*
 * Declares the COM contract for a result with a success flag, message and execution date, and a
 * list of IULB_Workspace records. The list is read through GetRecordsCount and GetRecords and
 * changed through ClearRecords, AddRecords and DeleteRecords.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E21F80D1-C6E8-4FBE-82D5-FCEC7D9960D5")]
    public interface IResult_GetULB_Workspaces : IPRT_Result, IPortalObject
    {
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
        IULB_Workspace GetRecords(int argIndex);
        void ClearRecords();
        /// <summary>
        /// AddRecords takes the general IPortalObject, while GetRecords returns the specific
        /// IULB_Workspace type. The contract itself does not enforce that added objects are
        /// workspaces.
        /// </summary>
        void AddRecords([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
