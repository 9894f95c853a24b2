/*
 * Exposes a test equipment class to COM with a name, a description and the GUID of a picture, each
 * as a BSTR, after the shared portal-object members.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("754F9FA5-CFD0-4DC4-BB39-92E468A50381")]
    public interface IEPM_TestEquipmentClass : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Inherited members are redeclared so they appear in this interface's vtable. Without
        /// them, COM interop would leave them out and every later slot would shift.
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

        void SetTestEquipmentClassName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The picture is referenced by GUID text rather than carried as image data, so this
        /// contract moves no binary content.
        /// </summary>
        void SetPictureGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestEquipmentClassName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPictureGUID();
    }
}
