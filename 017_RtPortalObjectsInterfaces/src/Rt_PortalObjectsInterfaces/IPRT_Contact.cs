/*
 * Declares the COM-visible, IUnknown-based contract for reading and writing a contact record on an
 * implementing object, with one setter and one getter per field. The first twelve members cover
 * replication, copying, the object's address, its class name, two double timestamps and two GUID
 * strings. They open IPRT_ContactGroup, IPRT_Currency and the other IPRT_Object-derived interfaces
 * beside it in the same order. The contact fields follow as one block of setters and then a block
 * of getters in matching order. Strings cross as BSTRs and flags as one-byte booleans, so declared
 * order, marshaling attributes and the interface GUID together form the binary contract.
 */
namespace Rt_PortalObjectsInterfaces;

/// <summary>
/// With InterfaceIsIUnknown, a native caller sees slots 0 to 2 as IUnknown and then the members in
/// the order written here, because .NET COM interop takes an interface's slots from its own
/// declarations and not from its base interfaces. Reordering, inserting or removing a member shifts
/// every later slot. Callers built against the old layout then reach the wrong method under the
/// same IID.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.Runtime.InteropServices.GuidAttribute("FB4770BA-1C98-4818-A97F-05CF3E3EDF3D")]
public interface IPRT_Contact : IPRT_Object, IPortalObject
{
    /// <summary>
    /// No member sets PreserveSig, so each native method returns an HRESULT and carries the
    /// declared result as a trailing out-parameter. A failing HRESULT reaches a managed caller as
    /// an exception, not as a return value. Replicate's result crosses as an IPortalObject
    /// interface pointer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    IPortalObject Replicate();

    /// <summary>
    /// The argument is marshaled as an IPortalObject interface pointer, and a null reference
    /// crosses as a null pointer.
    /// </summary>
    void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPortalObject argSerializable);

    /// <summary>
    /// Returns a pointer-sized integer with no marshaling attribute: 4 bytes in a 32-bit process
    /// and 8 in a 64-bit one, so it must not be narrowed to a 32-bit field.
    /// </summary>
    System.IntPtr ObjectAddress();

    /// <summary>
    /// The native side allocates the returned BSTR, and the marshaler copies it into a managed
    /// string and then frees it, so ownership passes to the caller.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetClassName();

    /// <summary>
    /// Both timestamps are plain 8-byte doubles passed by value, and the interface sets no range on
    /// them.
    /// </summary>
    void SetLastModifiedDate(double argValue);

    void SetLastRefreshed(double argValue);

    /// <summary>
    /// For each BStr parameter the marshaler allocates a BSTR copy just for the call and frees it
    /// afterwards, so an implementation that keeps the text must copy it. A null string arrives as
    /// a null BSTR.
    /// </summary>
    void SetGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetOwnerGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    double GetLastModifiedDate();

    double GetLastRefreshed();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetOwnerGUID();

    /// <summary>
    /// The twelve shared members fill slots 3 to 14, so SetContactName sits at slot 15. The 36
    /// contact setters run through slot 50.
    /// </summary>
    void SetContactName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetAccountGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetCurrencyGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetLanguageGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetUserGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// I1 makes each bool cross as a single byte instead of the two-byte VARIANT_BOOL that COM
    /// interop uses by default, so a native implementation must declare a one-byte type here.
    /// HardwareTester, ShipInstallationDisks, EmailOptOut and ProfileEnabled are marshaled the same
    /// way.
    /// </summary>
    void SetActive([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// SetFirstName is at slot 21 here, but IPRT_ContactDetailsBrief puts its own SetFirstName at
    /// slot 7. The two interfaces cannot stand in for each other at the binary level even where
    /// names match.
    /// </summary>
    void SetFirstName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetLastName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetSalutation([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetTitle([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmail([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// The five suffixed salutation setters and the unsuffixed SetEmailSalutation are six
    /// independent slots, 26 to 31. Nothing in the interface ties them together, so any fallback
    /// from one to another is up to the implementation.
    /// </summary>
    void SetEmailSalutationCH([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmailSalutationEN([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmailSalutationFR([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmailSalutationGE([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmailSalutationJP([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmailSalutation([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetPhone([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetMobilePhone([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetFax([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetHardwareTester([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// The six mailing address parts are separate strings in separate slots, so the address is
    /// written one field per call, with no single call covering all of it.
    /// </summary>
    void SetMailingStreet([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetMailingCity([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetMailingState([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetMailingPostalCode([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetMailingCounty([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetMailingCountry([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetShipInstallationDisks([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    void SetProductInterests([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetEmailOptOut([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    void SetOptInMaterial([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetOptInProducts([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetLeadSource([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    void SetProfileEnabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

    void SetEvaluationMode([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// Last setter, at slot 50. Adding a setter here would push every getter down one slot.
    /// </summary>
    void SetEncryptedId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// Getters start at slot 51 and mirror the setter order exactly, so each getter sits 36 slots
    /// after its setter. For example, SetActive at slot 20 pairs with GetActive at slot 56.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetContactName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetAccountGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetCurrencyGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetLanguageGUID();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetUserGUID();

    /// <summary>
    /// Returned booleans are I1 as well: the native method writes one byte through its
    /// out-parameter, and any nonzero byte becomes true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetActive();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetFirstName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetLastName();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetSalutation();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetTitle();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmail();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmailSalutationCH();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmailSalutationEN();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmailSalutationFR();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmailSalutationGE();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmailSalutationJP();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEmailSalutation();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetPhone();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMobilePhone();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetFax();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetHardwareTester();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMailingStreet();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMailingCity();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMailingState();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMailingPostalCode();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMailingCounty();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetMailingCountry();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetShipInstallationDisks();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetProductInterests();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetEmailOptOut();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetOptInMaterial();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetOptInProducts();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetLeadSource();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
    bool GetProfileEnabled();

    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEvaluationMode();

    /// <summary>
    /// The 84 declared methods occupy slots 3 to 86, and this one is the last. Appending new
    /// members after it is the only change that leaves every existing slot in place.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
    string GetEncryptedId();
}
