/*
 * Defines the COM contract for a result carrying a success flag, a message, a double execution
 * date and an indexed list of IEPM_ProductionStation records.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{

/// <summary>
/// Vtable slots follow declaration order, so inherited members are restated first and new ones must
/// be added at the end.
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2F95FC7C-2434-4B99-8092-631960F228A8")]
    public interface IResult_GetEPM_ProductionStations : IPRT_Result, IPortalObject
    {
[return: MarshalAs(UnmanagedType.Interface)]
    IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        IntPtr ObjectAddress();
[return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// I1 sends the success flag as one byte.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
[return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
[return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate([MarshalAs(UnmanagedType.R8)]double argValue);
[return: MarshalAs(UnmanagedType.R8)]
    double GetExecutionDate();
[return: MarshalAs(UnmanagedType.I4)]
        int GetRecordsCount();
/// <summary>
/// Items come back typed as IEPM_ProductionStation; AddRecords takes any IPortalObject.
/// </summary>
[return: MarshalAs(UnmanagedType.Interface)]
    IEPM_ProductionStation GetRecords([MarshalAs(UnmanagedType.I4)]int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)]IPortalObject argP);
        void DeleteRecords([MarshalAs(UnmanagedType.I4)]int argIndex);
    }
}
