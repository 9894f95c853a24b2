/*
 * Declares five COM-visible interface contracts for an EDMS vault. Three are asynchronous results:
 * items, languages and life cycle definitions. Two are records: a life cycle definition and a life
 * cycle stage. Each result interface carries the shared async members (IsDone, WaitUntilDone,
 * GetContext, GetOutput, GetResult/SetResult), then one or more lists passed as
 * rt_basic.IInterfaceList, with typed helpers to fetch the first entry or look one up by GUID
 * string. The records go one level down: a definition result hands out IULB_LifeCycleDefinition
 * records, which expose IULB_LifeCycleStage entries, which in turn hold IULB_LifeCycleState
 * entries. Each of those collections uses the same count, index get, set, delete, add and clear
 * pattern.
 */
namespace Rt_EDMS
{
    /// <summary>
    /// Result of an asynchronous item query that carries three separate lists: items, item
    /// revisions and life cycle state changes. Because the interface is InterfaceIsIUnknown,
    /// callers bind to it by vtable slot order and by the Guid below. Reordering, inserting or
    /// removing any member, or changing the Guid, breaks every unmanaged client compiled against
    /// the current layout.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("162447D6-0130-4328-84CC-15594E30A549")]
    public interface IULB_ItemsResult : Rt_EDMS.IEDM_AsyncBasicResult, Rt_EDMS.IEDM_AsyncResult
    {
        /// <summary>
        /// IsDone through SetResult repeat the members of the inherited async interfaces. A .NET
        /// interface marshaled as IUnknown does not put base interface members into its own vtable,
        /// so they must be redeclared here, first and in the same order, for the slots to line up.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_AsyncContext GetContext();

        void CancelCallback();

        /// <summary>
        /// The timeout is a count of seconds marshaled as a 4-byte integer. The bool result, like
        /// every bool here, is marshaled as a single byte (I1) rather than the 4-byte Win32 BOOL,
        /// so both sides must agree on that width.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argSeconds);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Result GetOutput();

        /// <summary>
        /// Returned as a BSTR, the COM length-prefixed string type; the marshaler converts it to
        /// and from a .NET string on each call.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        /// <summary>
        /// GetResult and SetResult exchange the whole IEDM_RecordResultList as one interface
        /// pointer, so a caller replaces the list wholesale rather than editing entries through
        /// these two members.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_RecordResultList GetResult();

        void SetResult([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);

        /// <summary>
        /// Items, item revisions and state changes live in three distinct IInterfaceList values.
        /// Each has its own getter here and its own setter below, so filling one list does not
        /// touch the other two.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItems();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetItemRevisions();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetLifeCycleStateChanges();

        /// <summary>
        /// The three setters take the list as an interface pointer. They come after all three
        /// getters in the vtable, so their position must be kept when members are added.
        /// </summary>
        void SetItems([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        void SetItemRevisions([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        void SetLifeCycleStateChanges([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        /// <summary>
        /// Typed convenience accessors: each returns an element already typed as its record
        /// interface, so the caller does not have to query it out of the generic IInterfaceList.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_Item GetFirstItem();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetFirstItemRevision();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleStateChange GetFirstLifeCycleStateChange();

        /// <summary>
        /// Lookup by GUID takes the key as an input-only BSTR; the [In] marking means the string
        /// travels caller to callee only and nothing is copied back.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_Item GetItemByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetItemRevisionByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleStateChange GetLifeCycleStateChangeByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        /// <summary>
        /// GetRevisionsCount and GetItemRevision give index-based access to item revisions
        /// alongside GetItemRevisions and the GUID lookup. The index is a 4-byte signed integer,
        /// matching the count's type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetRevisionsCount();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetItemRevision([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);
    }

    /// <summary>
    /// Result of an asynchronous language query with a single language list. It follows the same
    /// layout rule as the items result: inherited async members first, then its own members, all in
    /// fixed slot order under its own Guid.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("B50E06FA-E2EC-46D7-BE62-36BD0FFE780B")]
    public interface IULB_LanguagesResult : Rt_EDMS.IEDM_AsyncBasicResult, Rt_EDMS.IEDM_AsyncResult
    {
        /// <summary>
        /// Redeclared base members, same order and marshaling as in the items result; the slot
        /// positions depend on this exact sequence.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_AsyncContext GetContext();

        void CancelCallback();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argSeconds);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Result GetOutput();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_RecordResultList GetResult();

        void SetResult([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);

        /// <summary>
        /// The language list as a generic IInterfaceList; SetLanguages replaces it as a whole.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetLanguages();

        void SetLanguages([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        /// <summary>
        /// The first-entry and by-GUID accessors return elements typed as IULB_Language, saving the
        /// caller a cast from the generic list.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_Language GetFirstLanguage();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_Language GetLanguageByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
    }

    /// <summary>
    /// Record describing a life cycle definition. Unlike the stage record below, it also inherits
    /// IEDM_ShareableRecord. It holds audit fields, four permission flags, management settings and
    /// three ordered child collections: stages, state transitions and content type links. The base
    /// members are redeclared first for the same vtable reason as in the result interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("DF6727C1-4199-4E9F-B292-7EB1E05437A1")]
    public interface IULB_LifeCycleDefinition : Rt_EDMS.IEDM_ShareableRecord, Rt_EDMS.IEDM_Record, Rt_EDMS.IEDM_Object
    {
        /// <summary>
        /// Replicate returns the copy typed only as IEDM_Object, so a caller that needs the
        /// definition members must query the copy for this interface. CopyTo likewise accepts any
        /// IEDM_Object as its target.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Object Replicate();

        void CopyTo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_Object argObject);

        /// <summary>
        /// Audit setters. Dates are 8-byte floating point values (R8), and names and GUIDs are
        /// input-only BSTRs. Each setter here has a matching getter further down, after the whole
        /// setter block.
        /// </summary>
        void SetLastModifiedDate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)] double argValue);

        void SetLastModifiedByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetLastModifiedByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetCreatedDate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)] double argValue);

        void SetCreatedByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetCreatedByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// GUID and HRID are two separate string identifiers on the record, each with its own
        /// setter and getter.
        /// </summary>
        void SetGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetHRID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Getters mirror the setter block in the same field order. Dates come back as R8 doubles
        /// and strings as BSTRs.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)]
        double GetLastModifiedDate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)]
        double GetCreatedDate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHRID();

        /// <summary>
        /// Four permission flags (read, update, create, delete), each a one-byte bool. The getters
        /// come as one block and the setters as another, so their slot order is get, get, get, get,
        /// then set, set, set, set.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanRead();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanUpdate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanCreate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCanDelete();

        /// <summary>
        /// Setters for the four permission flags, input-only and marshaled as one byte each.
        /// </summary>
        void SetCanRead([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetCanUpdate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetCanCreate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetCanDelete([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// TULB_LifeCycleManagement crosses the boundary as a 4-byte integer (I4), so its
        /// underlying values must fit and match on both sides.
        /// </summary>
        void SetLifeCycleManagement([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] Rt_EDMS.TULB_LifeCycleManagement argValue);

        /// <summary>
        /// Two further one-byte bool settings; their getters follow the enum getter in the next
        /// block.
        /// </summary>
        void SetLinkToRevisionScheme([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetControlPerContentType([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Getters for the management enum and the two bool settings, in the same order as their
        /// setters.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        Rt_EDMS.TULB_LifeCycleManagement GetLifeCycleManagement();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetLinkToRevisionScheme();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetControlPerContentType();

        /// <summary>
        /// The stage collection is reached by index. GetStageCount gives the size, GetStage and
        /// SetStage read and replace by position, DeleteStage removes one, AddStage appends and
        /// ClearStages empties it; GetStageByGUID offers lookup by key instead of position.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetStageCount();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleStage GetStage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleStage GetStageByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);

        /// <summary>
        /// SetStage takes both the position and the replacement record, so it overwrites an
        /// existing slot rather than inserting a new one.
        /// </summary>
        void SetStage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_LifeCycleStage argRecord);

        /// <summary>
        /// DeleteStage removes by position, so the positions of later stages can shift; callers
        /// looping over indices should take that into account.
        /// </summary>
        void DeleteStage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void AddStage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_LifeCycleStage argRecord);

        /// <summary>
        /// ClearStages takes no arguments and empties the whole stage collection at once.
        /// </summary>
        void ClearStages();

        /// <summary>
        /// State transitions follow the same count, get, set, delete, add, clear pattern as stages,
        /// but with no lookup by GUID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetStateTransitionCount();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleStateTransition GetStateTransition([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void SetStateTransition([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_LifeCycleStateTransition argRecord);

        void DeleteStateTransition([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void AddStateTransition([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_LifeCycleStateTransition argRecord);

        void ClearStateTransitions();

        /// <summary>
        /// Content type links follow the same indexed pattern. The only lookup they offer is by
        /// content type GUID, through FindContentTypeLink at the end.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetContentTypeLinkCount();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ContentTypeLink GetContentTypeLink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void SetContentTypeLink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_ContentTypeLink argRecord);

        void DeleteContentTypeLink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void AddContentTypeLink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_ContentTypeLink argRecord);

        void ClearContentTypeLinks();

        /// <summary>
        /// FindContentTypeLink searches by the linked content type's GUID, passed as an input-only
        /// BSTR, rather than by the link's own identifier or position.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ContentTypeLink FindContentTypeLink([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argContentTypeGUID);
    }

    /// <summary>
    /// Result of an asynchronous query for life cycle definitions. It follows the same
    /// base-member-first layout as the other two result interfaces, then its own definition list
    /// members.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("4B626414-D7E5-4F9E-8E48-594473B078BF")]
    public interface IULB_LifeCycleDefinitionsResult : Rt_EDMS.IEDM_AsyncBasicResult, Rt_EDMS.IEDM_AsyncResult
    {
        /// <summary>
        /// Redeclared async members, required first and in this order for the vtable slots to
        /// match.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDone();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_AsyncContext GetContext();

        void CancelCallback();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WaitUntilDone([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argSeconds);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Result GetOutput();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string VaultGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_RecordResultList GetResult();

        void SetResult([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_RecordResultList argValue);

        /// <summary>
        /// The definitions travel as a generic IInterfaceList; SetLifeCycleDefinitions replaces the
        /// list as a whole.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetLifeCycleDefinitions();

        void SetLifeCycleDefinitions([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argValue);

        /// <summary>
        /// Typed accessors that return IULB_LifeCycleDefinition directly, either the first entry or
        /// the one matching a GUID string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleDefinition GetFirstLifeCycleDefinition();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleDefinition GetLifeCycleDefinitionByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argGUID);
    }

    /// <summary>
    /// Record for one stage inside a definition. It inherits IEDM_Record and IEDM_Object but not
    /// IEDM_ShareableRecord. It carries the same audit fields as the definition, plus a level, a
    /// definition GUID string and an indexed collection of states.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("2F4A67A7-D6BB-415E-82D6-08AB41F2C512")]
    public interface IULB_LifeCycleStage : Rt_EDMS.IEDM_Record, Rt_EDMS.IEDM_Object
    {
        /// <summary>
        /// As on the definition, Replicate returns a plain IEDM_Object, so the copy must be queried
        /// for this interface before its stage members can be used.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_Object Replicate();

        void CopyTo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_Object argObject);

        /// <summary>
        /// Audit setters with the same types and order as on the definition, then their getters.
        /// They are declared again here because this interface's vtable is laid out on its own.
        /// </summary>
        void SetLastModifiedDate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)] double argValue);

        void SetLastModifiedByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetLastModifiedByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetCreatedDate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)] double argValue);

        void SetCreatedByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetCreatedByGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetHRID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Audit getters: dates come back as R8 doubles and the remaining fields as BSTRs.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)]
        double GetLastModifiedDate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetLastModifiedByGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.R8)]
        double GetCreatedDate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCreatedByGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHRID();

        /// <summary>
        /// Level is a 4-byte signed integer with a setter and a getter; nothing in this contract
        /// limits its range.
        /// </summary>
        void SetLevel([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The stage stores a definition GUID as a plain string rather than an interface pointer to
        /// a definition record.
        /// </summary>
        void SetDefinitionGUID([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetLevel();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDefinitionGUID();

        /// <summary>
        /// States use the same count, get, set, delete and add pattern as the definition's
        /// collections, with no lookup by GUID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetStateCount();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_LifeCycleState GetState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void SetState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_LifeCycleState argRecord);

        void DeleteState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        void AddState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IULB_LifeCycleState argRecord);

        /// <summary>
        /// ClearStates empties every state of this stage in one call.
        /// </summary>
        void ClearStates();
    }
}
