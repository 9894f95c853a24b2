/*
 * Declares the COM contract for a nanoboard details result. Next to the shared success flag and
 * message, it holds three separate lists: IEPM_Board nanoboards, IEPM_OwnershipCertificate
 * ownership certificates and IEPM_NanoboardSession recent sessions. Each list has its own count,
 * indexed getter, clear, add and delete methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("19644C14-439E-454E-B086-8557A2309D68")]
    public interface IResult_NanoboardDetails : IPRT_Result, IPortalObject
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
        /// <summary>
        /// The methods are grouped by kind, not by list: counts, then getters, then clears, adds
        /// and deletes. COM clients depend on this slot order, so a new list's methods cannot be
        /// slotted into these groups without breaking them.
        /// </summary>
        int GetNanoboardsCount();
        int GetOwnershipCertificatesCount();
        int GetRecentNanoboardSessionsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEPM_Board GetNanoboards(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEPM_OwnershipCertificate GetOwnershipCertificates(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEPM_NanoboardSession GetRecentNanoboardSessions(int argIndex);
        void ClearNanoboards();
        void ClearOwnershipCertificates();
        void ClearRecentNanoboardSessions();
        /// <summary>
        /// The three add methods all accept the general IPortalObject, while the getters return the
        /// specific board, certificate and session types.
        /// </summary>
        void AddNanoboards([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void AddOwnershipCertificates([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void AddRecentNanoboardSessions([MarshalAs(UnmanagedType.Interface)] [In] IPortalObject argP);
        void DeleteNanoboards(int argIndex);
        void DeleteOwnershipCertificates(int argIndex);
        void DeleteRecentNanoboardSessions(int argIndex);
    }

}    // Rt_PortalObjectsInterfaces
