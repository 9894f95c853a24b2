/*
 * Summary of licence data: a user count, a last expiry value, one-byte flags for unlimited
 * licences and for success, and BSTR text for the transactor, serial numbers and licence GUIDs.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("9D9BD733-BC02-4484-A241-F0B4730CE75E")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_LicensesInfo
    {
        int GetUserCount();
        double GetLastExpiryDate();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetHasInfiniteLicenses();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTransactorName();
        /// <summary>
        /// Serial numbers and licence GUIDs each come back as one BSTR rather than a list, so any
        /// separator between values is set by the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSerialNumbers();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLicenseGUIDs();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
    }

}
