/*
 * Defines an IUnknown-based COM interface for the record of one test run. Paired Set and Get
 * methods carry the run's board, station, session and operator identifiers and names, its outcome,
 * and the host's disk, MAC and IP addresses plus its computer, user and domain names. The
 * interface inherits IPRT_Object and IPortalObject, but a COM vtable holds only what the interface
 * itself declares, in declaration order, so it repeats the inherited members first and then
 * appends its own. Strings cross as BSTRs and dates as plain Doubles.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The Guid is this interface's IID, and native callers that query for it rely on both that
    /// value and the method order below. Changing either one breaks those callers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("56918517-00BD-4DA6-BA06-63CF510C4C89")]
    public interface IEPM_TestResult : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// IUnknown takes slots 0 to 2, so Replicate is slot 3, CopyTo is 4, ObjectAddress is 5 and
        /// GetClassName is 6. The 44 methods declared here end at slot 46.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        /// <summary>
        /// Returned as a pointer-sized integer: 4 bytes in a 32-bit process and 8 in a 64-bit one.
        /// </summary>
        new IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        /// <summary>
        /// Date values are plain Doubles, and nothing in the signature fixes their epoch or unit.
        /// </summary>
        void SetLastModifiedDate(Double argValue);

        void SetLastRefreshed(Double argValue);

        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        Double GetLastModifiedDate();

        Double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();

        void SetInstanceName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetTestGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetBoardGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The outcome is a BSTR rather than a flag, so the interface enforces no set of allowed
        /// values.
        /// </summary>
        void SetTestResult([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetStationGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetStationName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSessionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSessionName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOperatorGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOperatorName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetAddress_HDD([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetAddress_MAC([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetAddress_IP([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetComputerName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetComputerUserName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetComputerDomainName([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstanceName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBoardGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestResult();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStationGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStationName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSessionName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOperatorGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOperatorName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddress_HDD();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddress_MAC();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddress_IP();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerUserName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerDomainName();
    }
}
