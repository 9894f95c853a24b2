/*
 * Declares sixteen COM-visible, IUnknown-based interfaces with one shared shape: a result object
 * carrying a message, a success flag and an execution date, plus an indexed list of records. Each
 * redeclares the members it inherits from IPRT_Result and IPortalObject and then adds
 * GetRecordsCount, GetRecords, ClearRecords, AddRecords and DeleteRecords, so its full vtable
 * layout is written out in one place. Only the GUID and the interface type returned by GetRecords
 * differ between them. A caller can check GetSuccess and GetMessage, then walk the records with
 * GetRecordsCount and GetRecords.
 */
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Result holding ILIC_PermissionSetFamily records. InterfaceIsIUnknown exposes a plain vtable
    /// with no IDispatch, so clients bind by slot position, and the GUID is the interface ID they
    /// query for. Changing either the GUID or the member order breaks every client compiled against
    /// this layout.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B3ECF1F8-46D9-4A88-9F56-D8FE27365B3D")]
    public interface IResult_GetLIC_PermissionSetFamilies : IPRT_Result, IPortalObject
    {
        /// <summary>
        /// In .NET COM interop, members inherited from base interfaces are not placed in a derived
        /// IUnknown interface's vtable. These IPortalObject and IPRT_Result members are therefore
        /// declared again here to fill the leading slots. In C# they also hide the inherited
        /// declarations.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        /// <summary>
        /// The target is passed as a COM interface pointer typed only as IPortalObject, so the
        /// signature accepts any object exposing that interface.
        /// </summary>
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        /// <summary>
        /// Returns a raw native pointer as IntPtr; the marshaler attaches no ownership or lifetime
        /// to it.
        /// </summary>
        System.IntPtr ObjectAddress();
        /// <summary>
        /// BStr marshaling carries the string as a length-prefixed COM BSTR. On return the callee
        /// allocates it, and the marshaler copies it into a managed string and frees the native
        /// one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        /// <summary>
        /// A null managed string crosses as a null BSTR, so the native side can receive a null
        /// pointer here as well as an empty string.
        /// </summary>
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// UnmanagedType.I1 passes the flag as a single byte. The default for bool would be a
        /// four-byte Win32 BOOL, so native code must use a one-byte type here and in GetSuccess, or
        /// it reads and writes the wrong width.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        /// <summary>
        /// The execution date crosses as a plain double; this interface fixes no epoch or unit, so
        /// the meaning of the value is set by the implementing side.
        /// </summary>
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        /// <summary>
        /// GetRecordsCount and GetRecords form the only read path: no enumerator is declared, so
        /// records are reached by index alone. The valid index range is not expressed in the
        /// signature.
        /// </summary>
        int GetRecordsCount();
        /// <summary>
        /// GetRecords returns the typed ILIC_PermissionSetFamily interface, while AddRecords
        /// accepts the general IPortalObject. The AddRecords signature by itself does not restrict
        /// which element type is stored.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_PermissionSetFamily GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        /// <summary>
        /// New members must be appended after this last slot; inserting one earlier shifts every
        /// following vtable entry for existing native callers.
        /// </summary>
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Same layout as the permission-set-family result, with GetRecords typed to
    /// ILIC_PermissionSet. Both derive from the same two bases, so only the GUID lets a COM client
    /// tell which of the two it holds.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("715AD398-C251-4FE7-A926-7A891FF71B26")]
    public interface IResult_GetLIC_PermissionSets : IPRT_Result, IPortalObject
    {
        /// <summary>
        /// Replicate returns its object through the base IPortalObject type, so a caller that needs
        /// this result interface must query or cast for it again on the returned reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILIC_PermissionSet GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Attachment result; apart from the GUID and the IPRT_Attachment return of GetRecords, every
    /// slot matches the interfaces above, so one native layout pattern serves all of them slot for
    /// slot.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D35CAE36-2430-4242-9B72-ADA7417124BE")]
    public interface IResult_GetPRT_Attachments : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Attachment GetRecords(int argIndex);
        void ClearRecords();
        /// <summary>
        /// AddRecords marshals its argument as an interface pointer, so any object that answers
        /// IPortalObject is accepted at the boundary.
        /// </summary>
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_Case records; its GUID, like every GUID in this file, is distinct, and
    /// a new interface built from this pattern needs a fresh one or COM cannot tell the two apart.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D5516B5D-D6CF-4E08-AF62-AE26BDA9E822")]
    public interface IResult_GetPRT_Cases : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Case GetRecords(int argIndex);
        /// <summary>
        /// ClearRecords, AddRecords and DeleteRecords are the only declared ways to change the
        /// record list.
        /// </summary>
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_ContactGroupMembership records, with the same slot order as every
    /// other result interface here.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("26BD0B2B-6BCA-4042-9C67-AEAC9428917F")]
    public interface IResult_GetPRT_ContactGroupMemberships : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        /// <summary>
        /// ObjectAddress sits in the same slot in every interface of this file, so native code can
        /// read it without knowing which result type it holds.
        /// </summary>
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_ContactGroupMembership GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_ContactGroup records; the record list is separate from the message and
    /// success fields, so a caller can test GetSuccess before reading any record.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("323F3819-B07E-4618-8128-1E77DD7F7F2A")]
    public interface IResult_GetPRT_ContactGroups : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_ContactGroup GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        /// <summary>
        /// DeleteRecords removes by index, so the count reported by GetRecordsCount may change
        /// after a call and a loop over the records should read it again.
        /// </summary>
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_Contact records.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("18BAD513-5D4C-413D-9DEC-E927D85FF150")]
    public interface IResult_GetPRT_Contacts : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        /// <summary>
        /// SetMessage and GetMessage share the BStr convention: each call moves a separate native
        /// string across the boundary rather than a shared buffer.
        /// </summary>
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Contact GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_EventKind records; ComVisible(true) makes the interface visible to COM
    /// even if the assembly default hides types.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DEEE327C-B58D-44B7-90AF-F3CA57147D56")]
    public interface IResult_GetPRT_EventKinds : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        /// <summary>
        /// The execution date setter and getter form a pair of plain double slots with no
        /// marshaling attribute, since a double has the same width on both sides.
        /// </summary>
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_EventKind GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_Event records.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E824A8CC-C558-48DA-8C59-12A5C772AF0D")]
    public interface IResult_GetPRT_Events : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Event GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IPRT_Session records, following the same inherited-then-records slot order.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("266FACF6-799F-47CC-8BB6-0ADC00AE76C4")]
    public interface IResult_GetPRT_Sessions : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPRT_Session GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IULB_BomItem records; the ULB group below keeps the layout used by the PRT
    /// and LIC groups.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2A6E034D-22BC-4BAF-84EE-776544CBE7A0")]
    public interface IResult_GetULB_BomItems : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_BomItem GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IULB_Category records.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C448B856-3210-480B-9F67-21F44CEA7500")]
    public interface IResult_GetULB_Categories : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_Category GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IULB_CategoryParameter records.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5E7053B6-A1AD-47F1-A42D-98A79D72ECC1")]
    public interface IResult_GetULB_CategoryParameters : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_CategoryParameter GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IULB_DItemDocument records.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B1D13502-CAD2-49A8-8E24-569599F5E5B0")]
    public interface IResult_GetULB_DItemDocuments : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DItemDocument GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IULB_DItemRevision records.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0D698AF3-95AE-4B0E-87E3-028DF6BFA3A4")]
    public interface IResult_GetULB_DItemRevisions : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DItemRevision GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        void DeleteRecords(int argIndex);
    }

    /// <summary>
    /// Result typed for IULB_DItem records; like the rest, its GetRecords return is the only typed
    /// access to its elements.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9213C6F7-08FE-47F7-8C60-1ADB8949247A")]
    public interface IResult_GetULB_DItems : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        System.IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetExecutionDate(double argValue);
        double GetExecutionDate();
        int GetRecordsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DItem GetRecords(int argIndex);
        void ClearRecords();
        void AddRecords([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);
        /// <summary>
        /// The last slot of this interface, as in every interface in the file; native callers
        /// depend on the count and order of slots ending here.
        /// </summary>
        void DeleteRecords(int argIndex);
    }
}
