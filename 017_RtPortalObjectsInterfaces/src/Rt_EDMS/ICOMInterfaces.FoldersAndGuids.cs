/*
 * Declares COM-visible, IUnknown-based contracts for one folder record and for four asynchronous
 * result objects that deliver data folders, folder types, folders or a set of strings. The four
 * result interfaces begin with the same eight members in the same order: completion polling,
 * context, cancellation, waiting, output, a vault string and a record result list. Each then adds
 * a typed getter and setter for its payload, and three of them also add a first-item getter and a
 * string-key lookup. The folder interface combines metadata accessors with an indexed parameter
 * collection and an indexed subfolder collection whose items are themselves IULB_Folder, so a
 * folder tree is walked through repeated GetSubFolder calls. Because only declarations appear
 * here, the attributes and the order of the members form the whole binary contract seen by COM
 * callers.
 */
using RT_CommonInterfaces;

namespace Rt_EDMS
{

    /// <summary>
    /// The Guid attribute fixes this interface's IID, so any COM client that queries for it depends
    /// on that exact value. InterfaceIsIUnknown means callers reach members only through vtable
    /// slots, with no IDispatch late binding. Slots follow declaration order, so inserting,
    /// removing or reordering a member shifts every later slot for existing callers.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("EDD08C5C-76DA-44A1-9107-57CA352E85C6")]
    public interface IULB_DataFoldersResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        #region Methods
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte, and any nonzero byte reads as true.
        /// Without this attribute the default COM marshalling would use a wider boolean type, which
        /// would not match a caller that reads one byte.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        /// <summary>
        /// UnmanagedType.Interface passes the returned object as a COM interface pointer typed as
        /// IEDM_AsyncContext, rather than as a VARIANT or an IDispatch.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();

        /// <summary>
        /// Like every member here without PreserveSig, this method's native form returns an
        /// HRESULT. An exception thrown by a managed implementation therefore reaches a COM caller
        /// as a failure code, and a failure code from a native implementation is raised as an
        /// exception in managed callers.
        /// </summary>
        void CancelCallback();

        /// <summary>
        /// The int is a 32-bit value passed by value and the result is a one-byte bool. The
        /// declaration places no bound on the argument, so any handling of zero or negative values
        /// belongs to the implementation.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);

        /// <summary>
        /// Returns IEDM_Result, an interface type distinct from the IEDM_RecordResultList handled
        /// by the pair below, so a caller cannot use one in place of the other without a cast or
        /// QueryInterface.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_Result GetOutput();

        /// <summary>
        /// BStr marshalling returns a length-prefixed BSTR that the callee allocates and the caller
        /// frees. On the managed side the runtime does both steps.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        /// <summary>
        /// GetResult and SetResult form a get/set pair over one IEDM_RecordResultList. Interface
        /// parameters default to in-only, so the setter sends the pointer to the callee and nothing
        /// is passed back through it.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();

        void SetResult([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_RecordResultList argValue);

        /// <summary>
        /// The payload is an rt_basic.IInterfaceList, so this signature does not enforce the
        /// element type. GetFirstDataFolder and GetDataFolderByGUID are the members that return
        /// IULB_DataFolder directly.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetDataFolders();

        void SetDataFolders([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        /// <summary>
        /// The declaration gives no result for an empty list, so a caller of this first-item getter
        /// has to handle a null pointer.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_DataFolder GetFirstDataFolder();

        /// <summary>
        /// The key is an In BStr, so it is marshalled only from caller to callee, and changes the
        /// callee makes to it are not copied back.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_DataFolder GetDataFolderByGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
        #endregion
    }

    /// <summary>
    /// IULB_Folder extends three interfaces, but COM interop exposes only the members this
    /// interface declares itself. Its vtable therefore starts with the two new-marked
    /// redeclarations, Replicate and CopyTo, and then follows the order below.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("35DA49CA-BF04-4F6C-99FA-AF461FE3CA88")]
    public interface IULB_Folder : IEDM_ShareableRecord, IEDM_Record, IEDM_Object
    {
        #region Methods
        /// <summary>
        /// The new modifier gives Replicate its own slot in this interface. A single public method
        /// on an implementing class can satisfy both this declaration and the inherited one.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        new IEDM_Object Replicate();

        /// <summary>
        /// The target is typed as IEDM_Object, so a caller can pass any object that implements that
        /// base interface, not only an IULB_Folder.
        /// </summary>
        new void CopyTo([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_Object argObject);

        /// <summary>
        /// Audit values come as three setters each for last-modified and for created: a date passed
        /// as a plain double, a name and a GUID. Each setter has a matching getter further down.
        /// </summary>
        void SetLastModifiedDate([global::System.Runtime.InteropServices.In] double argValue);

        void SetLastModifiedByName([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetLastModifiedByGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetCreatedDate([global::System.Runtime.InteropServices.In] double argValue);

        void SetCreatedByName([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetCreatedByGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The GUID is carried as a BStr, not as System.Guid, so marshalling applies no format
        /// check and any string reaches the implementation unchanged.
        /// </summary>
        void SetGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetHRID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The getters follow the same order as the audit setters above. Each returns either a
        /// double or a caller-owned BSTR.
        /// </summary>
        double GetLastModifiedDate();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByName();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByGUID();

        double GetCreatedDate();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByName();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHRID();

        /// <summary>
        /// The four permission flags are each a one-byte bool with its own getter and setter. At
        /// this level nothing ties one flag to another.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanRead();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanUpdate();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanCreate();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanDelete();

        void SetCanRead([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetCanUpdate([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetCanCreate([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetCanDelete([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// These setters, and the getters that follow, cover description, shared name, shared flag,
        /// folder type, parent and naming scheme. The parent is held as a GUID string, whereas
        /// subfolders below are exchanged as IULB_Folder references.
        /// </summary>
        void SetDescription([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetSharedName([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetIsShared([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetFolderTypeGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetParentFolderGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetNamingScheme([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// SharingControl and Attributes are plain ints with no enum type, so the marshaller passes
        /// any 32-bit value through.
        /// </summary>
        void SetSharingControl([global::System.Runtime.InteropServices.In] int argValue);

        void SetAttributes([global::System.Runtime.InteropServices.In] int argValue);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDescription();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSharedName();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsShared();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFolderTypeGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetParentFolderGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetNamingScheme();

        int GetSharingControl();

        int GetAttributes();

        /// <summary>
        /// Parameters are reached either by int position, through GetParameterCount and
        /// GetParameter, or by a string key. The index base and what happens out of range are left
        /// to the implementation.
        /// </summary>
        int GetParameterCount();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_FolderParameter GetParameter(int argi);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_FolderParameter GetParameterByGUID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        /// <summary>
        /// Adding takes the parameter object while removing takes a string key, so a caller must
        /// know a parameter's key in order to remove it.
        /// </summary>
        void AddFolderParameter([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_FolderParameter argParameter);

        void RemoveFolderParameter([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        void RemoveAllParameters();

        /// <summary>
        /// Subfolders are an indexed collection of IULB_Folder, so every child exposes these same
        /// members and a full walk recurses. For example, a root with 2 children, the first of
        /// which has 3, means a depth-first walk calls GetSubFolderCount on 6 folders.
        /// </summary>
        int GetSubFolderCount();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_Folder GetSubFolder(int argIndex);

        /// <summary>
        /// SetSubFolder replaces the child at a position and AddSubFolder appends one without an
        /// index. After DeleteSubFolder, the positions of later children depend on the
        /// implementation.
        /// </summary>
        void SetSubFolder(int argIndex, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_Folder argRecord);

        void DeleteSubFolder(int argIndex);

        void AddSubFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IULB_Folder argRecord);

        void ClearSubFolders();

        /// <summary>
        /// Takes all content types as one BStr. How the string is split and which folders are
        /// dropped are not stated here. The method returns nothing, so its effect shows only when
        /// the subfolder collection is read again.
        /// </summary>
        void FilterFolderTree([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argContentTypes);

        /// <summary>
        /// Returns the same interface type as the receiver, so a folder found by key can be
        /// searched again or walked with the subfolder members. A miss has no declared result
        /// beyond a possible null pointer.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_Folder FindFolder([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        /// <summary>
        /// Weight and the active flag occupy the last slots of this vtable. New members must go
        /// after them to keep the slots of existing callers unchanged.
        /// </summary>
        void SetWeight([global::System.Runtime.InteropServices.In] int argValue);

        int GetWeight();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsActive();

        void SetIsActive([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        #endregion
    }

    /// <summary>
    /// Shares the first eight members, in order, with the other result interfaces, then adds a
    /// payload pair over rt_basic.IInterfaceList and two single-item getters that return
    /// IULB_FolderType.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("D8DC24B2-D5C3-47F3-BF8D-28FF39FCB333")]
    public interface IULB_FolderTypesResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        #region Methods
        /// <summary>
        /// These slots repeat those of the sibling result interfaces, but each interface has its
        /// own IID. A caller must query for this one to reach GetFolderTypes, because the siblings'
        /// layouts differ after SetResult.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();

        void CancelCallback();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_Result GetOutput();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();

        void SetResult([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_RecordResultList argValue);

        /// <summary>
        /// The folder-type payload crosses as an interface pointer in both directions. Its element
        /// type is given only by the two getters that follow.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetFolderTypes();

        void SetFolderTypes([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_FolderType GetFirstFolderType();

        /// <summary>
        /// Lookup by an In BStr key. The declaration defines no result for a missing key beyond a
        /// possible null pointer.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_FolderType GetFolderTypeByGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
        #endregion
    }

    /// <summary>
    /// Mirrors the other result interfaces, with the single-item getters typed as IULB_Folder,
    /// declared above. Each returned folder can therefore be walked with its subfolder members.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("16086099-5A32-4CF9-B479-4FF148E6399F")]
    public interface IULB_FoldersResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        #region Methods
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();

        void CancelCallback();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_Result GetOutput();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();

        void SetResult([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_RecordResultList argValue);

        /// <summary>
        /// The folder payload is an rt_basic.IInterfaceList, the same list type the other result
        /// interfaces use, so only GetFirstFolder and GetFolderByGUID give typed access.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetFolders();

        void SetFolders([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_Folder GetFirstFolder();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IULB_Folder GetFolderByGUID([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
        #endregion
    }

    /// <summary>
    /// Unlike its three siblings, this result carries an IStrings payload and has no first-item or
    /// by-key getter, so callers read the strings through IStrings itself.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(true)]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.Guid("90D5A0CD-2784-4B9D-B9BE-D89EA530ED67")]
    public interface IULB_GUIDsResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
    {
        #region Methods
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_AsyncContext GetContext();

        void CancelCallback();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone(int argSeconds);

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_Result GetOutput();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDM_RecordResultList GetResult();

        void SetResult([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IEDM_RecordResultList argValue);

        /// <summary>
        /// GetGUIDs and SetGUIDs exchange the whole IStrings payload as an interface pointer. Both
        /// are the last slots of this interface, so any new member belongs after them.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        IStrings GetGUIDs();

        void SetGUIDs([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IStrings argValue);
        #endregion
    }
}
