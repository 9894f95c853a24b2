/*
 * Exposes an ownership certificate to COM as paired getters and setters for its name, owner
 * account GUID, board GUID and creation date, after the portal-object members it shares with the
 * other record interfaces. Clients bind by the IID in the Guid attribute and by vtable position
 * alone, because the interface is IUnknown-based and offers no late binding.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3511C28D-05CA-41B1-A793-1E0A5B62E488")]
    public interface IEPM_OwnershipCertificate : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Inherited members are redeclared with new so they occupy this interface's first vtable
        /// slots. COM interop does not carry base-interface methods into a derived vtable, so
        /// removing or reordering these would shift every later slot.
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

        void SetOwnershipCertificateName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetBoardGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCreatedDate(double argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnershipCertificateName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerAccountGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBoardGUID();

        double GetCreatedDate();
    }
}
