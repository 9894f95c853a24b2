/*
 * Declares a small COM-visible, IUnknown-based interface that exposes only a first name, last name
 * and email as BSTR setters and getters, after the same four leading members as its sibling
 * interfaces.
 */
namespace Rt_PortalObjectsInterfaces;

/// <summary>
/// Unlike IPRT_Contact, it does not derive from IPRT_Object and has no timestamp or GUID members.
/// Its slots run 3 to 6 for the leading members, 7 to 9 for the setters and 10 to 12 for the
/// getters.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.GuidAttribute("21935050-99ED-48B2-AD96-57D387A35B56")]
public interface IPRT_ContactDetailsBrief : IPortalObject
{
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    IPortalObject Replicate();

    void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);

    System.IntPtr ObjectAddress();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetClassName();

    void SetFirstName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetLastName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmail([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetFirstName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetLastName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmail();
}
