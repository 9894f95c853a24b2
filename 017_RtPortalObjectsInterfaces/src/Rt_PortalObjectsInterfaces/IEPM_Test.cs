/*
 * Exposes a test definition to COM through text accessors for class name, description, function,
 * status, pass conditions and the GUID of its station configuration, all after the shared
 * portal-object members. Every value here, status included, crosses the boundary as a BSTR string.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FC4FCAED-2498-4719-BE89-964A24000EC8")]
    public interface IEPM_Test : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// As in the sibling interfaces, these inherited members are redeclared with new so they
        /// hold vtable slots three to fourteen, right after IUnknown's three.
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

        void SetTestClassName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetTestFunction([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Status is free text rather than an enum, unlike the kind on test elements, so callers
        /// must agree on the exact spelling of each value.
        /// </summary>
        void SetTestStatus([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetPassConditions([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetStationConfigurationGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestClassName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestFunction();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestStatus();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPassConditions();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStationConfigurationGUID();
    }
}
