/*
 * Declares the COM contract for a nanoboard session details result. It carries the shared success
 * flag and message and a single list of IEPM_NanoboardSession entries, managed through its count,
 * indexed getter, clear, add and delete methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A886B62F-487B-4A39-93A0-014AA84026FB")]
    public interface IResult_NanoboardSessionDetails : IPRT_Result, IPortalObject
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
        int GetNanoboardSessionsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEPM_NanoboardSession GetNanoboardSessions(int argIndex);
        void ClearNanoboardSessions();
        /// <summary>
        /// AddNanoboardSessions accepts any IPortalObject, while GetNanoboardSessions returns the
        /// typed IEPM_NanoboardSession.
        /// </summary>
        void AddNanoboardSessions([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteNanoboardSessions(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
