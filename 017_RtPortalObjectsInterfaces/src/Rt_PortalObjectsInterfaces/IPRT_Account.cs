/*
 * Defines the COM contract for an account record. Every field is a pair of Set and Get methods
 * rather than a property; strings cross the boundary as BSTRs and flags as one-byte booleans. The
 * members come in a fixed order: the shared portal-object members, then the common record members
 * (modification date, refresh time, GUID, owner GUID), then the account's identity, contact,
 * billing and shipping fields. Callers and implementers depend on that exact method order.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// The fixed IID identifies this interface to native callers. Changing it means existing
    /// clients can no longer obtain the interface through QueryInterface.
    /// </summary>
    [Guid("8666481B-A4FF-4A63-9136-80DECAA8B898")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Account : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// With InterfaceIsIUnknown, COM exposes only the methods declared directly in this
        /// interface, in declaration order after the IUnknown slots. Inherited members are
        /// therefore redeclared here to keep their vtable positions. Inserting, removing or
        /// reordering any method shifts every later slot and breaks existing callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        /// <summary>
        /// Both timestamps are plain doubles. The interface fixes no unit or epoch, so the caller
        /// and the implementer must agree on the encoding.
        /// </summary>
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// Related records, such as the parent account, are referenced by GUID strings rather than
        /// by interface pointers.
        /// </summary>
        void SetAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAccountNumber([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAccountName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCustomerNumber([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetParentGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSite([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCurrency([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAccount_Record_Type_formula([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPhone([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetFax([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetWebsite([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBillingCity([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBillingCountry([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBillingCounty([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBillingPostalCode([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBillingState([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBillingStreet([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShippingCity([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShippingCountry([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShippingCounty([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShippingPostalCode([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShippingState([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetShippingStreet([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// UnmanagedType.I1 marshals each flag as a single byte instead of the four-byte Win32 BOOL
        /// that bool uses by default. The native side must therefore read and write a one-byte
        /// value.
        /// </summary>
        void SetIsActive([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsDeleted([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsEducational([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetShipInstallationDisks([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The getters mirror the setters one for one and in the same order, so the Set block and
        /// the Get block can be matched slot by slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAccountGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAccountNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAccountName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSite();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrency();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAccount_Record_Type_formula();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPhone();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFax();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWebsite();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBillingCity();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBillingCountry();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBillingCounty();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBillingPostalCode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBillingState();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBillingStreet();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShippingCity();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShippingCountry();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShippingCounty();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShippingPostalCode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShippingState();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShippingStreet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsActive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsDeleted();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsEducational();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShipInstallationDisks();
    }
}
