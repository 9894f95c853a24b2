/*
 * Declares the COM-visible, IUnknown-based interface for a currency record: the twelve shared
 * leading members, then an ISO code string, an exchange rate and a decimal place count.
 */
namespace Rt_PortalObjectsInterfaces;

[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.GuidAttribute("A0EEDB81-7DF2-4C1A-869D-6896398B9FBE")]
public interface IPRT_Currency : IPRT_Object, IPortalObject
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

    void SetIsoCode([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// The exchange rate is a plain double and the decimal places a 32-bit int. Both are passed by
    /// value with no marshaling attribute, and the interface sets no range on either, so zero or
    /// negative values are not ruled out here.
    /// </summary>
    void SetExchangeRate(double argValue);

    void SetDecimalPlaces(int argValue);

    /// <summary>
    /// Getters mirror the setters: SetIsoCode, SetExchangeRate and SetDecimalPlaces sit at slots 15
    /// to 17, and their getters at 18 to 20.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetIsoCode();

    double GetExchangeRate();

    int GetDecimalPlaces();
}
