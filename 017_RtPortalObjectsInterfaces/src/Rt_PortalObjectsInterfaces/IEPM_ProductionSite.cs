/*
 * Exposes a production site to COM as getter and setter pairs for its name and account GUID, after
 * the same shared portal-object block that the other record interfaces declare in the same order.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B3D00237-4567-44B6-8A79-253425D1881F")]
    public interface IEPM_ProductionSite : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Redeclaring the inherited members keeps them in this vtable. The block matches the other
        /// interfaces slot for slot, so native code reaches these common members at the same
        /// offsets whichever interface pointer it holds.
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

        void SetSiteName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetSiteAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSiteName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSiteAccountGUID();
    }
}
