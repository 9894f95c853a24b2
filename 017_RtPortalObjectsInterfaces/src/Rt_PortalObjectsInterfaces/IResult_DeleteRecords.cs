/*
 * Defines the COM contract for a result that carries a success flag and message plus an indexed
 * list of per-record results, each returned as IResult_DeleteRecord.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{

[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2A36DC32-6EEA-47AD-AF3A-532B3C5D0CA7")]
    public interface IResult_DeleteRecords : IPRT_Result, IPortalObject
    {
[return: MarshalAs(UnmanagedType.Interface)]
    IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        IntPtr ObjectAddress();
[return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
[return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
[return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
/// <summary>
/// The count travels as a 32-bit signed integer, the same type as the index that GetRecords and
/// DeleteRecords take.
/// </summary>
[return: MarshalAs(UnmanagedType.I4)]
        int GetRecordsCount();
[return: MarshalAs(UnmanagedType.Interface)]
    IResult_DeleteRecord GetRecords([MarshalAs(UnmanagedType.I4)]int argIndex);
        void ClearRecords();
        /// <summary>
        /// Items go in as the general IPortalObject but come back from GetRecords typed as
        /// IResult_DeleteRecord.
        /// </summary>
        void AddRecords([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void DeleteRecords([MarshalAs(UnmanagedType.I4)]int argIndex);
    }
}
