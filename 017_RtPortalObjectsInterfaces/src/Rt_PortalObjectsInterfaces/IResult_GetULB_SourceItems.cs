/*
 * Declares the COM contract for a result object that reports success, a message and an execution
 * date, and holds a list of IULB_SourceItem records. Callers fill the list through AddRecords and
 * read it through GetRecordsCount and GetRecords.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// This is an IUnknown-based interface, so clients bind to methods by vtable slot in
    /// declaration order. Inserting or reordering members breaks existing COM clients, and the Guid
    /// is the interface ID they ask for.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CDF89685-3463-425A-B915-0983C0488E0A")]
    public interface IResult_GetULB_SourceItems : IPRT_Result, IPortalObject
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
        IULB_SourceItem GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
