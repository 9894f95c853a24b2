/*
 * Declares the COM contract for a self-service portal user. The redeclared IPRT_Object members
 * come first, then thirteen setters for identity, locale, login, status and rights fields, then
 * thirteen getters in the same order, and finally GetContact. The user stores a contact GUID as a
 * string and also exposes GetContact, which returns an IPRT_Contact interface pointer. No member
 * in this contract links the two, so any agreement between them is up to the implementation.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Contains info regarding the SelfServicePortal user, their credentials, and rights.
    /// </summary>
    [ComVisible(true)]
    [Guid("8AC6A2A3-5F1A-4114-91FB-DC28F72C381E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_SelfServiceUser : IPRT_Object, IPortalObject
    {
        #region Methods
        
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        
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
        /// Each getter below sits thirteen slots after its setter, so GetEmail follows SetEmail by
        /// thirteen. SelfServiceUserName and Username are separate fields with separate slots.
        /// </summary>
        void SetSelfServiceUserName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetEmail([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetFirstName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetLanguageLocaleKey([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetLastName([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetLocaleSidKey([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetTimeZoneSidKey([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetUsername([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// LastLoginDate is a double, like the base timestamps, and the contract fixes no unit for
        /// it.
        /// </summary>
        void SetLastLoginDate(double argValue);
        
        /// <summary>
        /// SuperUser and IsActive marshal as one-byte I1 values rather than VARIANT_BOOL. A native
        /// one-byte bool matches this layout; a 16-bit VARIANT_BOOL does not.
        /// </summary>
        void SetSuperUser([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetIsActive([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The user rights travel as a single BSTR, and this contract does not define its format.
        /// </summary>
        void SetUserRightsString([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSelfServiceUserName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContactGUID();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEmail();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFirstName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLanguageLocaleKey();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocaleSidKey();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTimeZoneSidKey();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUsername();
        
        double GetLastLoginDate();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuperUser();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsActive();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserRightsString();
        
        /// <summary>
        /// GetContact returns an IPRT_Contact interface pointer rather than a field value. It
        /// occupies the last slot, so new members belong after it to keep the earlier slots stable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Contact GetContact();
        #endregion
    }
}
