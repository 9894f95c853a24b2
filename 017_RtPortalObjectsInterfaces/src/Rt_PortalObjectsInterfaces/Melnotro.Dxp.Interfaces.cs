/*
 * Declares the COM-visible interfaces through which portal objects cross the COM boundary: a user
 * record, a profile picture, and a family of result objects that pair a message and success flag
 * with a payload. Every interface here is IUnknown-based with a fixed GUID. Each one derived from
 * IPortalObject lists its four members again in its own body, because a managed COM interface's
 * vtable is built only from the members declared in it. Strings cross as BSTRs, flags as one-byte
 * bools and objects as interface pointers. Results that hold collections all use one shape: count,
 * indexed get, clear, add and delete by index.
 */
namespace Rt_PortalObjectsInterfaces {
    /// <summary>
    /// User record interface. Native callers query for the GUID as its IID, so changing it stops
    /// existing binaries from finding the interface. The vtable follows declaration order after the
    /// three IUnknown slots. Slots 3 to 6 hold the four IPortalObject members, then come the date
    /// and GUID accessors, then every user field setter, then the matching getters. Inserting,
    /// removing or reordering a member shifts every later slot and breaks callers built against the
    /// old layout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("A15FF968-FC5C-4366-B3DD-CF6B4760DDB2")]
    public interface IPRT_User : IPRT_Object, IPortalObject {
        /// <summary>
        /// Returns the copy typed as the base IPortalObject. A caller that needs IPRT_User members
        /// must cast, which performs a QueryInterface. A null pointer from the native side arrives
        /// as null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        /// <summary>
        /// The argument is typed as the base interface, so any portal object can be passed at
        /// compile time. Only the implementation decides which concrete kinds it accepts.
        /// </summary>
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        /// <summary>
        /// Declared without `new`, but it still takes its own slot at this position, slot 5, in
        /// this interface's vtable. The pointer-sized result is 4 bytes in a 32-bit process and 8
        /// bytes in a 64-bit one.
        /// </summary>
        nint ObjectAddress();
        
        /// <summary>
        /// The returned BSTR is converted to a managed string and then freed by the interop
        /// marshaler, so callers hold no native string afterwards.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        /// <summary>
        /// The date travels as an 8-byte double by value. This declaration fixes neither the epoch
        /// nor the unit.
        /// </summary>
        void SetLastModifiedDate(double argValue);
        
        void SetLastRefreshed(double argValue);
        
        /// <summary>
        /// A null managed string marshals as a null BSTR. An empty string marshals as a non-null
        /// BSTR of length zero, so the two can reach the implementation as different values.
        /// </summary>
        void SetGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetOwnerGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// The getters for the dates and GUIDs follow all four of their setters, not interleaved
        /// with them. Slot positions depend on that grouping.
        /// </summary>
        double GetLastModifiedDate();
        
        double GetLastRefreshed();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerGUID();
        
        /// <summary>
        /// Setters for the user fields start here. Each one has a getter for the same field in the
        /// same sequence at 75–116. A new field therefore needs both a setter and a getter placed
        /// deliberately, since every insertion moves all later slots.
        /// </summary>
        void SetEmail([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetFirstName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetLastName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetUsername([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetTitle([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetAlias([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetEMailEncodingKey([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetUserRoleId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetProfileId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetContactGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// The rights are carried as one string. This declaration gives it no structure or format.
        /// </summary>
        void SetUserRightsString([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetTimeZoneSidKey([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetLanguageLocaleKey([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetLocaleSidKey([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Same double encoding as the other dates, with the same unstated epoch.
        /// </summary>
        void SetLastLoginDate(double argValue);
        
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte, with 0 meaning false and nonzero
        /// meaning true. Default bool marshaling is the 4-byte Win32 BOOL instead. Removing I1
        /// would change the native signature and break callers that pass one byte.
        /// </summary>
        void SetIsActive([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetIsPortalSelfRegistered([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Each permission is its own bool setter and getter rather than a bit in a combined mask.
        /// Adding a permission means adding new slots, not a new bit value.
        /// </summary>
        void SetUserPermissionsCallCenterAutoLogin([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetUserPermissionsMarketingUser([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetUserPermissionsOfflineUser([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetEmail();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFirstName();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastName();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUsername();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTitle();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAlias();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetEMailEncodingKey();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUserRoleId();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetProfileId();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetContactGUID();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUserRightsString();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTimeZoneSidKey();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLanguageLocaleKey();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLocaleSidKey();
        
        /// <summary>
        /// Returns the same double representation that SetLastLoginDate accepts.
        /// </summary>
        double GetLastLoginDate();
        
        /// <summary>
        /// Returned as a single byte under I1, matching the setter, so a native getter must write
        /// exactly one byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsActive();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsPortalSelfRegistered();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetUserPermissionsCallCenterAutoLogin();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetUserPermissionsMarketingUser();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetUserPermissionsOfflineUser();
        
        /// <summary>
        /// Only a getter is declared for the related contact. Through this interface it can be
        /// read, but not replaced. A null interface pointer returned natively arrives as null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPRT_Contact GetContact();
    }

    /// <summary>
    /// Base interface shared by every other interface in this namespace. Its vtable is slots 0 to 2
    /// for IUnknown, then 3 Replicate, 4 CopyTo, 5 ObjectAddress and 6 GetClassName. Each derived
    /// interface declares these four again first, with the same signatures and order. That keeps
    /// slots 3 to 6 identical across all of them, so a pointer to any derived interface can also be
    /// called as IPortalObject.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("4AA8699F-D5DE-47F0-B589-8CA53DA3D08F")]
    public interface IPortalObject {
        /// <summary>
        /// The return is typed as the base interface. Callers must query for a derived interface to
        /// reach type-specific members of the copy.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        /// <summary>
        /// Paired with Replicate as the two object-to-object operations of the base contract. The
        /// target is passed as the base interface pointer.
        /// </summary>
        void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        /// <summary>
        /// Pointer-sized native integer. Managed code receives it only as a number and does not
        /// dereference it.
        /// </summary>
        nint ObjectAddress();
        
        /// <summary>
        /// The name comes back as a BSTR that the marshaler frees after conversion.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
    }

    /// <summary>
    /// Profile picture with four string fields. With the base members at 3 to 6, the slots run 7
    /// SetSmall, 8 SetMedium, 9 SetLarge, 10 SetFull, then 11 GetSmall, 12 GetMedium, 13 GetLarge
    /// and 14 GetFull. A native implementation must match that order exactly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("10FA98E2-6309-4574-92A9-876D6325D64C")]
    public interface IPortalProfilePicture : IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        /// <summary>
        /// This declaration puts no format, length or relationship among the four sizes on the
        /// strings. Each setter only carries a BSTR.
        /// </summary>
        void SetSmall([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetMedium([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetLarge([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetFull([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// Each getter returns a new BSTR that the marshaler frees after copying it into a managed
        /// string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSmall();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMedium();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLarge();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFull();
    }

    /// <summary>
    /// Result carrying a collection of accounts. Its slots are 3–6 for the base members, 7
    /// SetMessage, 8 SetSuccess, 9 GetMessage, 10 GetSuccess, then 11 count, 12 indexed get, 13
    /// clear, 14 add and 15 delete. The account collection members appear in the same relative
    /// order as in the other collection results here.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("42E95F2D-D2F1-4057-B0AB-C8059082A3E4")]
    public interface IResult_AccountDetails : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        /// <summary>
        /// Message and success flag are separate values. Nothing in this contract ties a particular
        /// message to a true or false flag, so callers should read both.
        /// </summary>
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// One-byte bool under I1, like every flag in this file.
        /// </summary>
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Used with GetAccounts and DeleteAccounts, which take an int index. This declaration does
        /// not say whether indexing starts at zero or how an out-of-range index is handled. Read
        /// the count again after ClearAccounts, AddAccounts or DeleteAccounts rather than reusing
        /// an earlier value.
        /// </summary>
        int GetAccountsCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPRT_Account GetAccounts(int argIndex);
        
        void ClearAccounts();
        
        /// <summary>
        /// The parameter is the base IPortalObject, so the compiler accepts any portal object here.
        /// Whether a non-account object is accepted is decided by the implementation, not by this
        /// signature.
        /// </summary>
        void AddAccounts([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        /// <summary>
        /// Removes by position. Positions captured before the call may no longer point at the same
        /// elements afterwards.
        /// </summary>
        void DeleteAccounts(int argIndex);
    }

    /// <summary>
    /// Result of a single add or update, carrying one GUID string after the message and success
    /// pair, at slot 11 for SetGUID and 12 for GetGUID. The list result and both account/contact
    /// creation results reuse it as the type of their sub-results.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("70C9D5CA-537B-4E0E-AC58-AEAD11B222E4")]
    public interface IResult_AddUpdate : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// A null string marshals as a null BSTR, distinct from an empty one. The GUID is plain
        /// text, and this declaration applies no format check to it.
        /// </summary>
        void SetGUID([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();
    }

    /// <summary>
    /// List of add/update results. The list has its own message and success flag, and each element
    /// returned by GetRecords has its own as well. List-level success and the success of individual
    /// records are separate values to check.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("223C38B6-5E29-463E-8BBF-51D91A417DC1")]
    public interface IResult_AddUpdateList : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Count of records for the indexed GetRecords and DeleteRecords calls. The index base and
        /// out-of-range behaviour are not fixed here.
        /// </summary>
        int GetRecordsCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IResult_AddUpdate GetRecords(int argIndex);
        
        void ClearRecords();
        
        /// <summary>
        /// Typed as the base interface like every Add method in this file, while GetRecords returns
        /// IResult_AddUpdate. The signature does not restrict what is passed.
        /// </summary>
        void AddRecords([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result holding one owner account id string in slots 11 and 12, after the message and success
    /// pair.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("062A1A64-565F-4CCD-B898-A439CDFBE145")]
    public interface IResult_AppOwnerAccountId : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// The id is carried as plain text in a BSTR, and this interface gives it no format.
        /// </summary>
        void SetOwnerAccountId([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerAccountId();
    }

    /// <summary>
    /// Result carrying a collection of contacts. It uses the same count, get, clear, add and delete
    /// layout as the account details result, in slots 11 to 15.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("FD60A135-28B9-4391-92A8-C8AFEBE6F088")]
    public interface IResult_ContactDetails : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Count of contacts for the indexed GetContacts and DeleteContacts calls.
        /// </summary>
        int GetContactsCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPRT_Contact GetContacts(int argIndex);
        
        void ClearContacts();
        
        /// <summary>
        /// Accepts any portal object by type, although GetContacts returns IPRT_Contact.
        /// </summary>
        void AddContacts([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        void DeleteContacts(int argIndex);
    }

    /// <summary>
    /// Referral result with a description string and two brief contact records. Slot 11 is
    /// SetDescription, 12 GetDescription, 13 GetReferrer and 14 GetTarget.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("113B8C32-573F-4A1B-8BF8-ECCB356B495D")]
    public interface IResult_ContactReferral : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// The description has both a setter and a getter. The two brief contacts below have
        /// getters only.
        /// </summary>
        void SetDescription([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription();
        
        /// <summary>
        /// Read-only through this interface, so the referrer can be inspected but not replaced. A
        /// null pointer arrives as null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPRT_ContactDetailsBrief GetReferrer();

        /// <summary>
        /// Same form as GetReferrer, placed after it in slot order. Swapping the two would send
        /// each caller's request to the other's slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPRT_ContactDetailsBrief GetTarget();
    }

    /// <summary>
    /// Composite result for creating an account with a contact. It holds two add/update
    /// sub-results, each with its own message, flag and GUID, and a collection of duplicate
    /// contacts. Slots after the message and success pair are 11 account result, 12 contact result,
    /// 13 duplicate count, 14 get, 15 clear, 16 add and 17 delete. The two derived interfaces below
    /// depend on this exact order.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("B7CBB1CC-60D1-4B51-B7F4-4EAF810F8A17")]
    public interface IResult_CreateAccountContact : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Getter only. The account sub-result's fields are changed through the returned
        /// IResult_AddUpdate rather than through this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_Account();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_Contact();
        
        /// <summary>
        /// Count for the duplicate collection. Read it again after any clear, add or delete before
        /// indexing.
        /// </summary>
        int GetDuplicateContactsCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IResult_DuplicateContact GetDuplicateContacts(int argIndex);
        
        void ClearDuplicateContacts();
        
        /// <summary>
        /// Typed as the base interface, while GetDuplicateContacts returns
        /// IResult_DuplicateContact.
        /// </summary>
        void AddDuplicateContacts([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        void DeleteDuplicateContacts(int argIndex);
    }

    /// <summary>
    /// Extends the account/contact creation result by declaring all of its members again, in the
    /// same order, for slots 3 to 17. GetResult_AuthenticatedUser is appended at slot 18. Because
    /// slots 3 to 17 match, a pointer to this interface can also be used as
    /// IResult_CreateAccountContact.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("FD9848D8-1815-4D95-8169-5089A4DEDC7F")]
    public interface IResult_CreateAccountContactAuthenticatedUser : IResult_CreateAccountContact, IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Declared with `new` to hide the inherited member. Managed callers holding this interface
        /// bind to this interface's own slot 11.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_Account();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_Contact();
        
        /// <summary>
        /// Declared again without `new`, but still at the same position as in the base so that slot
        /// 13 lines up.
        /// </summary>
        int GetDuplicateContactsCount();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IResult_DuplicateContact GetDuplicateContacts(int argIndex);
        
        void ClearDuplicateContacts();
        
        void AddDuplicateContacts([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        void DeleteDuplicateContacts(int argIndex);

        /// <summary>
        /// Appended after every inherited member so that slots 3 to 17 stay aligned with the base.
        /// Members added later must go after this one.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_AuthenticatedUser();
    }

    /// <summary>
    /// Same pattern as the authenticated-user variant: slots 3 to 17 mirror the account/contact
    /// creation result. Slot 18 here is GetResult_SSUser. Both variants have a different member at
    /// slot 18, so a native caller must query the correct IID before calling slot 18.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("252350C7-F949-4237-9E53-2EACD69C0FAB")]
    public interface IResult_CreateAccountContactSSUser : IResult_CreateAccountContact, IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Declared again with `new` at slot 11, matching the base and the sibling variant.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_Account();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_Contact();
        
        int GetDuplicateContactsCount();
        
        /// <summary>
        /// Returns IResult_DuplicateContact at slot 14, as in the base, so the layout stays
        /// identical up to slot 17.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IResult_DuplicateContact GetDuplicateContacts(int argIndex);
        
        void ClearDuplicateContacts();
        
        void AddDuplicateContacts([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        void DeleteDuplicateContacts(int argIndex);

        /// <summary>
        /// The only member unique to this variant. It returns an add/update sub-result with its own
        /// message, flag and GUID, read through the returned interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IResult_AddUpdate GetResult_SSUser();
    }

    /// <summary>
    /// Result carrying a collection of currencies. It uses the same five-member layout at slots 11
    /// to 15 as the other collection results.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("06A2CA0D-7CA1-4E30-A581-27F028FA013A")]
    public interface IResult_CurrencyDetails : IPRT_Result, IPortalObject {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_PortalObjectsInterfaces.IPortalObject Replicate();
        
        new void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argSerializable);
        
        nint ObjectAddress();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetClassName();
        
        void SetMessage([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetSuccess([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>
        /// Count for the indexed GetCurrencies and DeleteCurrencies calls. The index base and
        /// out-of-range handling are not set by this declaration.
        /// </summary>
        int GetCurrenciesCount();
        
        /// <summary>
        /// Elements are returned typed as IPRT_Currency. Adding goes through the base-typed
        /// AddCurrencies.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_PortalObjectsInterfaces.IPRT_Currency GetCurrencies(int argIndex);
        
        void ClearCurrencies();
        
        /// <summary>
        /// Any portal object is accepted by type. The currency element type appears only on the
        /// getter.
        /// </summary>
        void AddCurrencies([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_PortalObjectsInterfaces.IPortalObject argP);
        
        /// <summary>
        /// Removes by position. Indexes taken before the delete may refer to different elements
        /// afterwards.
        /// </summary>
        void DeleteCurrencies(int argIndex);
    }
}
