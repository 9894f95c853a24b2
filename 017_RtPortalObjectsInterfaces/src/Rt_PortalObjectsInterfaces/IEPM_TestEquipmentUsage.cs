/*
 * Exposes a test equipment usage to COM as an instance name plus two GUID links, one to a station
 * configuration and one to test equipment, after the shared portal-object members.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0C56F1A2-F92F-4757-B94B-DB4325579EEB")]
    public interface IEPM_TestEquipmentUsage : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Redeclared inherited members come first in this vtable, in the same order as in the
        /// sibling interfaces.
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

        void SetInstanceName([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// IEPM_StationConfiguration.GetEquipment returns this interface type, and this setter
        /// holds a station configuration GUID as text.
        /// </summary>
        void SetStationConfigurationGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The equipment is named only by a GUID string, not by an interface pointer.
        /// </summary>
        void SetTestEquipmentGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInstanceName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStationConfigurationGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTestEquipmentGUID();
    }
}
