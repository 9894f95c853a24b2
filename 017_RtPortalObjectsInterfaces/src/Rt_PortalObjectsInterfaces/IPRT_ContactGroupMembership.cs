/*
 * Declares the COM-visible, IUnknown-based interface for a record pairing a contact GUID with a
 * group GUID, plus an auto name string and an active flag, after the twelve shared leading
 * members. The link is carried only as two BSTR strings, so nothing in the interface checks that
 * either GUID names an existing contact or group.
 */
namespace Rt_PortalObjectsInterfaces;

/// <summary>
/// The 20 declared methods fill slots 3 to 22. The four setters occupy 15 to 18 and the matching
/// getters 19 to 22, in the same order.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.GuidAttribute("25B75198-9198-4ED3-9AE9-EAF007D4B880")]
public interface IPRT_ContactGroupMembership : IPRT_Object, IPortalObject
{
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    IPortalObject Replicate();

    void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);

    System.IntPtr ObjectAddress();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetClassName();

    void SetLastModifiedDate(double argValue);

    void SetLastRefreshed(double argValue);

    void SetGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetOwnerGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    double GetLastModifiedDate();

    double GetLastRefreshed();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetOwnerGUID();

    void SetAutoName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// ContactGUID and GroupGUID are set through independent calls with no required order, so
    /// between the two calls the pair can hold one new value and one old.
    /// </summary>
    void SetContactGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetGroupGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetActive([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetAutoName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetContactGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetGroupGUID();

    /// <summary>
    /// Last slot, 22. Its one-byte I1 return matches the SetActive parameter.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetActive();
}
