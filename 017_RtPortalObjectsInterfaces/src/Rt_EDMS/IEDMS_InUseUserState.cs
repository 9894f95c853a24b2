/*
 * Read-only record of one user's in-use entry. Display data (full name, email, profile picture)
 * comes back as BSTRs, alongside an action enum and an int colour value.
 */
namespace Rt_EDMS
{
    [System.Runtime.InteropServices.GuidAttribute("818E298F-7D41-47C3-AC08-3B4B02C5CF6C")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_InUseUserState
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFullName();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetEmail();
        /// <summary>
        /// TEDMS_InUseUserAction crosses COM as its underlying integer, so renumbering its members
        /// changes what the other side reads.
        /// </summary>
        TEDMS_InUseUserAction GetAction();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetProfilePicture();
        int GetColor();
    }
}
