/*
 * Exposes a production station to COM with its name, the GUID of its site and a computer name,
 * each passed as a BSTR, after the shared portal-object members.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9C17135A-5D1D-45C6-8349-EF6627C58E14")]
    public interface IEPM_ProductionStation : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// These new redeclarations must stay first and in this order. The IUnknown-based layout
        /// puts IUnknown's three methods first, then these, then the station accessors, so a native
        /// caller's slot numbers depend on this order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new System.IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        new void SetLastModifiedDate(double argValue);

        new void SetLastRefreshed(double argValue);

        new void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new double GetLastModifiedDate();

        new double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetOwnerGUID();

        void SetStationName([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The site is referenced by a GUID string, not by an interface pointer, so a caller
        /// holding only this station gets text, not a site object.
        /// </summary>
        void SetSiteGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetComputerName([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStationName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSiteGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComputerName();
    }
}
