/*
 * Exposes a station configuration to COM as a name plus two indexed child lists, instructions and
 * equipment usages. Each list has count, get-by-index, add, delete-by-index and clear operations.
 * The shared portal-object members come first, so the list operations sit after them in vtable
 * order.
 */
namespace Rt_PortalObjectsInterfaces
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7CC09BD9-A1ED-4676-A732-CD62236D2902")]
    public interface IEPM_StationConfiguration : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// Redeclared inherited members keep their slots here, because COM interop omits
        /// base-interface methods from a derived interface's vtable.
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

        void SetConfigurationName([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConfigurationName();

        int GetInstructionsCount();

        int GetEquipmentCount();

        /// <summary>
        /// Get returns the specific child interface, but Add takes the general IPortalObject, so
        /// the declared types do not restrict what may be added to either list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEPM_ConfigurationInstruction GetInstructions(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IEPM_TestEquipmentUsage GetEquipment(int argIndex);

        void ClearInstructions();

        void ClearEquipment();

        void AddInstructions([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void AddEquipment([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void DeleteInstructions(int argIndex);

        void DeleteEquipment(int argIndex);
    }
}
