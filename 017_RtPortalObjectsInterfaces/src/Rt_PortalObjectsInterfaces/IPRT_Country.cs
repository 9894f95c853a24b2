/*
 * Declares the COM-visible, IUnknown-based interface for a country record: the twelve shared
 * leading members, then setters and getters for name, language, native name, code and sales
 * region. All five fields cross as BSTRs with no format or length set by the interface, so values
 * such as the country code are not checked at this boundary.
 */
namespace Rt_PortalObjectsInterfaces;

/// <summary>
/// Under this IID, 22 declared methods fill slots 3 to 24.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.GuidAttribute("17EE6668-66E9-4EC0-B74C-6FCC32780E86")]
public interface IPRT_Country : IPRT_Object, IPortalObject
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
    /// Country setters occupy slots 15 to 19 and the getters 20 to 24 in the same field order, so
    /// each getter is five slots after its setter.
    /// </summary>
    void SetCountryName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// SetLanguage takes a free-form string, unlike the LanguageGUID value that IPRT_Contact
    /// carries.
    /// </summary>
    void SetLanguage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetNativeName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetCountryCode([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// SalesRegion is a string here, the same type IPRT_DefaultSalesRegionAccount uses for its own
    /// SalesRegion. The interfaces themselves do not link the two.
    /// </summary>
    void SetSalesRegion([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetCountryName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetLanguage();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetNativeName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetCountryCode();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetSalesRegion();
}
