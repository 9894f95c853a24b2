/*
 * Defines the COM interface for a test stage. It starts with the same twelve methods as the other
 * IPRT_Object-derived interfaces here, then adds Set and Get pairs for a stage name, a board kind
 * GUID and an index, all as BSTRs.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E008C362-6974-4B76-89C2-E203A5778937")]
    public interface IEPM_TestStage : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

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

        /// <summary>
        /// The twelve leading methods fill slots 3 to 14, so the three setters take slots 15 to 17
        /// and the three getters take 18 to 20.
        /// </summary>
        void SetStageName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetBoardKindGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The index is text rather than an integer, so when compared as strings "10" sorts before
        /// "9".
        /// </summary>
        void SetIndex([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStageName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBoardKindGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIndex();
    }
}
