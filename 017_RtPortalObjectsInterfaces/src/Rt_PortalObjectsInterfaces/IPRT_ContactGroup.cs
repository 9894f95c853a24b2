/*
 * Declares the COM-visible, IUnknown-based interface for a contact group record. It holds the
 * twelve members shared with the other IPRT_Object-derived interfaces, then setters and getters
 * for a name, three GUID strings and an active flag. Every identifier crosses as a BSTR, so links
 * to accounts and contacts are held as text rather than interface pointers.
 */
namespace Rt_PortalObjectsInterfaces;

/// <summary>
/// Under this IID, 22 declared methods fill slots 3 to 24 after IUnknown's three.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.GuidAttribute("12A6B474-B0BC-4077-9D0B-334DFE109A7B")]
public interface IPRT_ContactGroup : IPRT_Object, IPortalObject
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

    /// <summary>
    /// Group fields begin at slot 15 and run SetGroupName, SetGroupGUID, SetAccountGUID,
    /// SetOwnerContactGUID, SetActive. Their getters follow in the same order at slots 20 to 24.
    /// </summary>
    void SetGroupName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetGroupGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetAccountGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// SetOwnerContactGUID has its own slot, separate from SetOwnerGUID in the shared block, so the
    /// two values are set and read independently.
    /// </summary>
    void SetOwnerContactGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// Because of I1, the flag crosses as one byte, not as a VARIANT_BOOL.
    /// </summary>
    void SetActive([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetGroupName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetGroupGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetAccountGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetOwnerContactGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetActive();
}
