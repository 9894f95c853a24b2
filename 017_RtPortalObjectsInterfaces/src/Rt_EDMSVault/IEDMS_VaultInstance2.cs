/*
 * Declares the COM contract a vault instance offers to native and managed callers: identity and
 * connection queries, factories for record objects, filtered retrieval, batch add, update and
 * delete, search, file and image transfer, access control, sharing and script execution. Most
 * reads take a filter string plus an IInterfaceList the caller supplies, and return only an
 * IEDM_Result, so any records reach the caller through that list object. Writes take lists of
 * records and return an IEDM_RecordResultList. Some factory results feed other members directly,
 * such as the data-folder list taken by ReleaseItemRevision or the script taken by ExecuteScript.
 * Because the interface is IUnknown-based, the order of the declarations below fixes the vtable
 * slots that native code binds to.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using Rt_EDMS;

namespace Rt_EDMSVault {

    /// <summary>
    /// ComVisible exposes the interface to COM, and InterfaceIsIUnknown gives it a plain IUnknown
    /// vtable with no IDispatch, so clients bind by slot position, not by name. The Guid is the IID
    /// clients query for, and it stands for this exact layout. No member uses PreserveSig. At the
    /// binary level each method therefore returns an HRESULT and passes its declared return value
    /// as a trailing out-retval parameter. A failing HRESULT reaches managed callers as an
    /// exception, not as a null result.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A26CF4EE-7AFB-40D2-BA52-7C0388AD7357")]
    public interface IEDMS_VaultInstance2 : IEDMS_VaultInstance {

        /// <summary>
        /// IntPtr crosses the boundary as a raw pointer-sized integer with no marshaling, so
        /// nothing in this signature ties the address to the lifetime of any object.
        /// </summary>
        IntPtr ObjectAddress();

        /// <summary>
        /// Strings returned with BStr are allocated by the callee as COM BSTRs, and ownership
        /// passes to the caller. On the managed side the marshaler copies each one into a string
        /// and frees the BSTR.
        /// </summary>
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetVaultTypeID ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetEventChannel ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetVaultGUID ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetHRID ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetDescription ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetUserOrganizationGUID ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetUserGUID ();

        /// <summary>
        /// I1 marshals the flag as a single byte, where any nonzero value reads as true. Without
        /// it, COM interface booleans default to a two-byte VARIANT_BOOL. A native implementation
        /// must therefore write a one-byte value into the retval slot; a two-byte VARIANT_BOOL
        /// would write past that byte.
        /// </summary>
        [return: MarshalAs (UnmanagedType.I1)]
        bool GetIsAdminUser ();
		
		[return: MarshalAs (UnmanagedType.I1)]
        bool IsThreadSafe ();

        [return: MarshalAs (UnmanagedType.I1)]
        bool NeedSecureLogin();
        
		 /// <summary>
		 /// The enum has no MarshalAs, so it crosses as its underlying integer, and native code
		 /// must use the same numeric values as TEDMS_VaultMode.
		 /// </summary>
		 TEDMS_VaultMode GetMode ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetServiceURL ();

        [return: MarshalAs (UnmanagedType.I1)]
        bool GetCanUpdate ();

        /// <summary>
        /// The return is void, so the only failure signal is the HRESULT, which managed callers see
        /// as an exception.
        /// </summary>
        void CloseVault ();
		
		
        /// <summary>
        /// The In-only BStr is copied to the callee and not returned. ExportToParameters is the
        /// matching member that produces a string in the other direction; nothing in this contract
        /// fixes that string's format.
        /// </summary>
        void ImportFromParameters (
            [MarshalAs(UnmanagedType.BStr),In]
            string argParameters);

        [return: MarshalAs (UnmanagedType.BStr)]
        string ExportToParameters ();

        /// <summary>
        /// Returns an IEDM_Result object instead of a flag, so a caller inspects that object to
        /// learn the outcome.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result CheckConnection ();

        /// <summary>
        /// These three take no arguments and report only a one-byte flag, so any edited values must
        /// be read back through other members, such as ExportToParameters or the Get methods.
        /// </summary>
        [return: MarshalAs (UnmanagedType.I1)]
        bool EditConnection ();

        [return: MarshalAs (UnmanagedType.I1)]
        bool EditProperties ();

        [return: MarshalAs (UnmanagedType.I1)]
        bool ShowExplorer ();


        /// <summary>
        /// The factories take no arguments, so each returned object starts in whatever state the
        /// implementation gives it. The returned interface pointer is AddRef'd for the caller.
        /// Several of these types reappear as parameters further down, for example
        /// IULB_ItemRevision in ReleaseItemRevision.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_ACLEntry CreateACLEntry ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_Operation CreateOperation ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_Folder CreateFolder ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_FolderParameter CreateFolderParameter ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_Item CreateItem ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_ItemRevision CreateItemRevision ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_ItemLink CreateItemLink ();
        
		[return: MarshalAs (UnmanagedType.Interface)]
        IULB_ItemRevisionLink CreateItemRevisionLink ();
		
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_LifeCycleDefinition CreateLifeCycleDefinition ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_ContentTypeLink CreateContentTypeLink ();

        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_LifeCycleStage CreateLifeCycleStage ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_LifeCycleState CreateLifeCycleState ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_LifeCycleStateChange CreateLifeCycleStateChange ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_LifeCycleStateTransition CreateLifeCycleStateTransition ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_RevisionNamingScheme CreateRevisionNamingScheme ();

        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_RevisionNameLevel CreateRevisionNameLevel ();

        /// <summary>
        /// The IULB_DataFoldersList this returns is the type ReleaseItemRevision takes as its
        /// argFolderList parameter.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_DataFoldersList CreateDataFoldersList ();
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_TagFamily CreateTagFamily ();

        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_Tag CreateTag ();

        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_ItemTag CreateItemTag ();
        
        
        /// <summary>
        /// Every Get method in this group follows one pattern: an In-only BStr filter and a
        /// caller-owned IInterfaceList. The list parameter has no In or Out marker, so only the
        /// interface pointer is passed. The callee works on the caller's object rather than
        /// returning a new one, and the caller must create the list before the call.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetContentTypes (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argContentTypes);
        
        /// <summary>
        /// An overload with a leading argRevisionGUID appears further down. Both occupy their own
        /// vtable slots in declaration order, and type-library export gives the later one a
        /// decorated name such as GetDataFolders_2.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetDataFolders (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argDataFolders);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetDataFiles (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argDataFiles);
        
        /// <summary>
        /// argRecursive is a one-byte flag, so native callers pass 1 or 0 in a single byte, the
        /// same as for the other I1 parameters.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetFolders (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.I1)]
            bool argRecursive,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argFolders);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetOperations (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.I1)]
            bool argRecursive,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argOperations);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetFolderTypes (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argFolderTypes);
        
        /// <summary>
        /// One call carries three caller-supplied lists plus TEDMS_GetOptions, which crosses as its
        /// underlying integer. All three lists must exist before the call, even when the options
        /// value means a caller needs only one of them.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItems (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,
            
            TEDMS_GetOptions argOptions,
        
            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItems,
            
            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemRevisions,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argLifeCycleStateChanges);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemLinks (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,
            
            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemLinks);
        
        /// <summary>
        /// argCurrentPage and argPageSize are 32-bit signed ints passed by value. This signature
        /// fixes neither whether pages count from zero or one nor what a size of zero or a negative
        /// number does.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemLinksExt (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemLinks,

            [In]
            int argCurrentPage,

            [In]
            int argPageSize);

        /// <summary>
        /// This shares the options-and-two-lists shape of GetItems, minus the item list, so the
        /// same rule applies: both lists are supplied by the caller.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisions (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            TEDMS_GetOptions argOptions,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemRevisions,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argLifeCycleStateChanges);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisionLinkTypes (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemRevisionLinkTypes);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisionLinks (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemRevisionLinks);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisionLinksExt (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemRevisionLinks,
            
            [In]
            int argCurrentPage,

            [In]
            int argPageSize);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetLanguages (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argLanguages);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetLifeCycleDefinitions (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argLifeCycleDefinitions);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetLifeCycleStates (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argLifeCycleStates);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetLifeCycleStateChanges (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argLifeCycleStateChanges);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetRevisionNamingSchemes (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argRevisionNamingSchemes);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetTagFamilies (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argTagFamilies);
        
        /// <summary>
        /// This is the same pattern as GetFolders and GetOperations: a filter, a one-byte recursive
        /// flag, then the list.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetTags (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.I1)]
            bool argRecursive,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argTags);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemTags (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemTags);
        
        
        /// <summary>
        /// Add methods reverse the Get direction. The list is marked In and holds records the
        /// caller has prepared, and the result comes back as an IEDM_RecordResultList, not the
        /// single IEDM_Result that reads use.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddFolders (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argFolders);
        
        /// <summary>
        /// Items and item revisions travel as two separate In lists in one call, so their relation
        /// has to be expressed inside the records themselves.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddItems (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItems,

            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemRevisions);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddItemLinks (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemLinks);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddItemRevisions (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemRevisions);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddLifeCycleDefinitions (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argLifeCycleDefinitions);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddLifeCycleStateChanges (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argLifeCycleStateChanges);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddRevisionNamingSchemes (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argRevisionNamingSchemes);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddTagFamilies (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argTagFamilies);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddTags (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argTags);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AddItemTags (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemTags);

        /// <summary>
        /// This has the same signature as AddItemTags, so the two differ only in which vtable slot
        /// the caller binds.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList AssignItemTags (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemTags);

        /// <summary>
        /// Update methods take the same In list shape as the Add methods and return the same
        /// IEDM_RecordResultList type.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateFolders (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argFolders);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateItems (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItems);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateItemLinks (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemLinks);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateItemRevisions (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemRevisions);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateLifeCycleDefinitions (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argLifeCycleDefinitions);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateRevisionNamingSchemes (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argRevisionNamingSchemes);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateTagFamilies (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argTagFamilies);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList UpdateTags (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argTags);
        
        /// <summary>
        /// Each Delete method takes one BStr, not a list, even though the parameter names are
        /// plural. Any separation of several GUIDs therefore lives inside that single string, and
        /// this contract does not show its format.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteFolders (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFolderGUIDs);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteItems (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteItemLinks (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemLinkGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteItemRevisions (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemRevisionGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteLifeCycleDefinitions (
            [MarshalAs(UnmanagedType.BStr),In]
            string argLifeCycleDefinitionGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteRevisionNamingSchemes (
            [MarshalAs(UnmanagedType.BStr),In]
            string argRevisionNamingSchemeGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteTagFamilies (
            [MarshalAs(UnmanagedType.BStr),In]
            string argTagFamilyGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteTags (
            [MarshalAs(UnmanagedType.BStr),In]
            string argTagGUIDs);
        
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList DeleteItemTags (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemTagGUIDs);
		
		/// <summary>
		/// Only folders and items have a SoftDelete form. It has the same single-string GUID
		/// argument and the same result type as the matching Delete method.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList SoftDeleteFolders (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFolderGUIDs);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList SoftDeleteItems (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemGUIDs);
        
        /// <summary>
        /// The IEDM_Script returned here is the type that ExecuteScript and ExecuteScriptAsync take
        /// as argScript.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Script CreateScript ();

        /// <summary>
        /// argScript carries no In marker, so only the interface pointer is passed. argShowDialogs
        /// is a one-byte flag that lets a caller ask for a run with or without dialogs.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_ScriptResult ExecuteScript (
            [MarshalAs(UnmanagedType.BStr),In]
            string argCaption,

            [MarshalAs(UnmanagedType.Interface)]
            IEDM_Script argScript,

            [MarshalAs(UnmanagedType.I1)]
            bool argShowDialogs);

        /// <summary>
        /// argSearchOptions is an In interface pointer, so the callee receives a reference to the
        /// caller's options object and hands back a separate IEDM_SearchResult.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_SearchResult SearchVault (
            [MarshalAs(UnmanagedType.BStr),In]
            string argQuery,

            [MarshalAs(UnmanagedType.Interface),In]
            IEDM_SearchOptions argSearchOptions);
        
        /// <summary>
        /// This takes only the query string, with no options object, unlike SearchVault.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_SuggestionsResult GetSearchSuggestions (
            [MarshalAs(UnmanagedType.BStr),In]
            string argQuery);

        /// <summary>
        /// DownloadImage and UploadImage mirror each other: an image key, a local file path, and a
        /// one-byte dialog flag. Only the direction and the path's role differ, destination here
        /// and source in UploadImage.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result DownloadImage (
            [MarshalAs(UnmanagedType.BStr),In]
            string argImageKey,

            [MarshalAs(UnmanagedType.BStr),In]
            string argDestinationFilePath,
            
            [MarshalAs(UnmanagedType.I1),In]
            bool argShowDialog);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result UploadImage (
            [MarshalAs(UnmanagedType.BStr),In]
            string argImageKey,

            [MarshalAs(UnmanagedType.BStr),In]
            string argSourceFilePath,
            
            [MarshalAs(UnmanagedType.I1),In]
            bool argShowDialog);
            
        /// <summary>
        /// argDestinationDirectory names a directory, not a file. This differs from DownloadImage,
        /// whose path argument is a single destination file.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result DownloadItemRevisionDataFiles (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemRevisionGUID,

            [MarshalAs(UnmanagedType.BStr),In]
            string argDestinationDirectory,
            
            [MarshalAs(UnmanagedType.I1),In]
            bool argShowDialog);
            
        /// <summary>
        /// This returns a single IEDM_RecordResult, not a list, while taking one revision together
        /// with a list of links and a folder list. argFolderList has the type produced by
        /// CreateDataFoldersList.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResult ReleaseItemRevision (
            [MarshalAs(UnmanagedType.Interface),In]
            IULB_ItemRevision argItemRevision,
            
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemRevisionLinks,
            
            [MarshalAs(UnmanagedType.Interface),In]
            IULB_DataFoldersList argFolderList,
            
            [MarshalAs(UnmanagedType.I1),In]
            bool argShowDialog);

        /// <summary>
        /// Reading entries needs only the object GUID. SetACLEntries also takes a TEDM_ObjectClass
        /// and an apply-to-children flag, so a caller must know the object's class before writing
        /// entries back.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetACLEntries (
            [MarshalAs(UnmanagedType.BStr),In]
            string argObjectGUID,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argACLEntries);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result SetACLEntries (
            [MarshalAs(UnmanagedType.BStr),In]
            string argObjectGUID,

            [In]
            TEDM_ObjectClass argObjectClass,

            [MarshalAs(UnmanagedType.I1),In]
            bool argApplyToChildren,

            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argACLEntries);

        /// <summary>
        /// argMaximumCount is a 32-bit signed int passed by value; this signature fixes no behavior
        /// for zero or negative values. SearchGroups has the same shape without the organization
        /// flag.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result SearchUsers (
            [MarshalAs(UnmanagedType.BStr),In]
            string argQuery,

            [MarshalAs(UnmanagedType.I1),In]
            bool argSearchOrganization,

            [In]
            int argMaximumCount,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argUsers);

        /// <summary>
        /// argSetSharingControl and argSharingControl form a pair: a one-byte flag, then an int
        /// value. The positional order of the six arguments must match exactly, because every slot
        /// after argObjectGUID is a small value type that would not fail to marshal if swapped.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result SetObjectSharing (
            [MarshalAs(UnmanagedType.BStr),In]
            string argObjectGUID,

            [In]
            TEDM_ObjectClass argObjectClass,

            [MarshalAs(UnmanagedType.I1),In]
            bool argApplyToChildren,

            [MarshalAs(UnmanagedType.I1),In]
            bool argSetSharingControl,

            [In]
            int argSharingControl,

            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argACLEntries);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_User GetUserDetails ();

        /// <summary>
        /// The IULB_MoveRecord this returns matches the argMoveRecords list that MoveObjects takes.
        /// MoveObjects also takes a single TEDM_ObjectClass for the whole list.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IULB_MoveRecord CreateMoveRecord ();

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RecordResultList MoveObjects (
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argMoveRecords,

            [In]
            TEDM_ObjectClass argObjectClass);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result SearchGroups (
            [MarshalAs(UnmanagedType.BStr),In]
            string argQuery,

            [In]
            int argMaximumCount,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argGroups);

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetSessionHandle ();

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetCatalogURL();
		
        /// <summary>
        /// Both license methods return the same IEDMS_LicensesInfo type and take no arguments; they
        /// differ only in the method called.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDMS_LicensesInfo RetrieveDXPAppServerLicensesInfo ();
		
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDMS_LicensesInfo RetrieveVaultLicensesInfo ();
        
        /// <summary>
        /// The IEDM_ParametersMetadataResult returned here is the exact type
        /// UpdateParametersMetadata takes, so a caller can read, modify and pass the same object
        /// back.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_ParametersMetadataResult GetParametersMetadata (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result UpdateParametersMetadata (
            [MarshalAs(UnmanagedType.Interface),In]
            IEDM_ParametersMetadataResult argParams);

        [return: MarshalAs (UnmanagedType.BStr)]
        string GetAcquisitionServiceURL();
		
		[return: MarshalAs (UnmanagedType.BStr)]
        string GetSearchServiceURL ();

        /// <summary>
        /// The flag/value pairs are interleaved here: argSetSharingControl, then
        /// argSetPayloadShared, then argSharingControl, then argIsPayloadShared. A caller following
        /// the pairing instead of this order would shift the int and the one-byte flags into the
        /// wrong slots. Unlike SetObjectSharing, most parameters here carry no In marker.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result SetObjectSharingAndPayload (
            [MarshalAs(UnmanagedType.BStr),In]
            string argObjectGUID,

            [In]
            TEDM_ObjectClass argObjectClass,

            [MarshalAs(UnmanagedType.I1)]
            bool argApplyToChildren,

            [MarshalAs(UnmanagedType.I1)]
            bool argSetSharingControl,
			
			[MarshalAs(UnmanagedType.I1)]
            bool argSetPayloadShared,

            int argSharingControl,
			
			[MarshalAs(UnmanagedType.I1)]
            bool argIsPayloadShared,

            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argACLEntries);

        /// <summary>
        /// This is the second GetDataFolders overload, with an added leading revision GUID. It sits
        /// in a later vtable slot than the filter-only form above, and reordering either one
        /// changes which slot native callers reach.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetDataFolders (
            [MarshalAs(UnmanagedType.BStr),In]
            string argRevisionGUID,

            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,
			
			[MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argDataFolders);  		
		
		/// <summary>
		/// Both IStrings parameters are marked In, so only the interface pointers are passed. The
		/// callee works on the caller's argURLs object and does not return a new one. The type
		/// comes from the RT_CommonInterfaces namespace, not from the usings at the top.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisionDownloadURLs (
            [MarshalAs(UnmanagedType.Interface),In]
            RT_CommonInterfaces.IStrings argGUIDs,
			
			[MarshalAs(UnmanagedType.Interface),In]
            RT_CommonInterfaces.IStrings argURLs);
		
		/// <summary>
		/// This takes a URL and a revision GUID as two separate strings.
		/// DownloadItemRevisionURLByRevision further down takes an IULB_ItemRevision object in
		/// place of the GUID.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result DownloadItemRevisionURL (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemRevisionURL,
            
			[MarshalAs(UnmanagedType.BStr),In]
            string argItemRevisionGUID,
		
            [MarshalAs(UnmanagedType.BStr),In]
            string argDestinationDirectory,
            
            [MarshalAs(UnmanagedType.I1),In]
            bool argShowDialog);
			
		/// <summary>
		/// ValidateSession takes no arguments and reports through an IEDM_Result, not a flag. It
		/// sits beside GetSessionHandle, which returns the handle as a BSTR.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result ValidateSession ();
			
		/// <summary>
		/// The return is void, and a message comes back through the Out BSTR, which the callee
		/// allocates and the caller owns. A failing HRESULT still surfaces as an exception, so a
		/// caller sees two separate failure channels.
		/// </summary>
		void SendStatisticUseItemRevision (
			[MarshalAs(UnmanagedType.BStr),In]
            string argItemRevision,
			
			[MarshalAs(UnmanagedType.BStr),Out]
            out string argErrorMsg);
		
		/// <summary>
		/// GetIsHidden reads the one-byte flag, and SetIsHiddenManually below writes one, also as a
		/// single byte.
		/// </summary>
		[return: MarshalAs (UnmanagedType.I1)]
        bool GetIsHidden ();
		
		void SetIsHiddenManually (
			[MarshalAs(UnmanagedType.I1),In]
            bool argIsHidden);

			
		/// <summary>
		/// This is the GetItems shape with paging. argPage and argPageSize are 32-bit signed ints,
		/// so the largest value either can carry is 2,147,483,647.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
			IEDM_Result GetItemsExt (
				[MarshalAs(UnmanagedType.BStr),In]
				string argFilter,
				TEDMS_GetOptions argOptions,
				
				[MarshalAs(UnmanagedType.Interface)]
				IInterfaceList argItems,
				
				[MarshalAs(UnmanagedType.Interface)]
				IInterfaceList argItemRevisions,			
				
				[MarshalAs(UnmanagedType.Interface)]
				IInterfaceList argLifeCycleStateChanges,
				[In]
				int argPage,
				
				[In]
				int argPageSize);
		
		/// <summary>
		/// argRecordsCount has no MarshalAs and crosses as a 32-bit out int. The callee writes it,
		/// and the count is not inside the returned IEDM_Result.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
			IEDM_Result GetItemCount (
				[MarshalAs(UnmanagedType.BStr),In]
				string argFilter,
				TEDMS_GetOptions argOptions,
				out int argRecordsCount);
		
		/// <summary>
		/// The raw search takes only an options object, with no separate query string as
		/// SearchVault has.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RawSearchResult RawSearchVault (
            [MarshalAs(UnmanagedType.Interface),In]
            IEDM_RawSearchOptions argSearchOptions);
		
		[return: MarshalAs (UnmanagedType.I1)]
        bool GetIsManaged ();

		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetComponents (
			[MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

			[MarshalAs(UnmanagedType.Interface)]
			IInterfaceList argComponents);

		/// <summary>
		/// GetSupportedFeatures returns the whole set as an IStrings, while IsFeatureSupported
		/// further down answers for a single name with a one-byte flag.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        RT_CommonInterfaces.IStrings GetSupportedFeatures ();
		
		/// <summary>
		/// This takes IEDM_RawSearchBaseOptions, not the IEDM_RawSearchOptions that RawSearchVault
		/// uses.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_RawSearchParametersResult RawSearchParametersVault (
            [MarshalAs(UnmanagedType.Interface),In]
            IEDM_RawSearchBaseOptions argSearchOptions);
			
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisionParameters (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemRevisionParameters);

        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemParameters (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argItemParameters);

		/// <summary>
		/// This has the same parameters as ExecuteScript. GetAsyncScriptTask looks up a task by its
		/// GUID string and passes back an IEDM_AsyncScriptTask through an Out interface pointer,
		/// which the callee AddRefs and the caller owns.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_ScriptResult ExecuteScriptAsync (
            [MarshalAs(UnmanagedType.BStr),In]
            string argCaption,

            [MarshalAs(UnmanagedType.Interface)]
            IEDM_Script argScript,

            [MarshalAs(UnmanagedType.I1)]
            bool argShowDialogs);
		
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetAsyncScriptTask (
            [MarshalAs(UnmanagedType.BStr),In]
            string argTaskGUID,

            [MarshalAs(UnmanagedType.Interface),Out]
            out IEDM_AsyncScriptTask argTask);
			
		/// <summary>
		/// This mirrors GetItemRevisionDownloadURLs, but the inputs are image keys, not revision
		/// GUIDs, and both IStrings objects are supplied by the caller.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetImageDownloadURLs (
            [MarshalAs(UnmanagedType.Interface),In]
            RT_CommonInterfaces.IStrings argImageKeys,
			
			[MarshalAs(UnmanagedType.Interface),In]
            RT_CommonInterfaces.IStrings argURLs);

		/// <summary>
		/// This has the same GUID input as GetItemRevisionDownloadURLs, but argURLs is an
		/// IInterfaceList, not an IStrings. The two are separate vtable slots, and a caller must
		/// pass the list type this one declares.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemRevisionDownloadURLs2 (
            [MarshalAs(UnmanagedType.Interface),In]
            RT_CommonInterfaces.IStrings argGUIDs,
			
			[MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argURLs);
		
		/// <summary>
		/// The list parameter keeps the name argFolderTypes, the same as in GetFolderTypes, even
		/// though this member is a separate slot with its own meaning.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetFolderParentsHierarchy (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,

            [MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argFolderTypes);
			
        /// <summary>
        /// This adds a TEDMS_GetOptions value, crossing as its underlying integer, to the
        /// filter-and-list form of GetFolders. It has no recursive flag.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetFoldersExt (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,
	        
            TEDMS_GetOptions argOptions,
			[MarshalAs(UnmanagedType.Interface)]
            IInterfaceList argFolders);
			
		/// <summary>
		/// This returns the IInterfaceList directly and no IEDM_Result, so a failure can surface
		/// only as an exception from the HRESULT.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
		IInterfaceList ReserveItemHRIDs (
            [MarshalAs(UnmanagedType.BStr),In]
            string argHRIDs);	
			
		/// <summary>
		/// The version comes back as a BSTR the caller owns; this contract fixes no format for it.
		/// </summary>
		[return: MarshalAs (UnmanagedType.BStr)]
        string GetProductVersion();
		
		/// <summary>
		/// This has the same arguments as GetItems plus an IEDM_AsyncInterruptor. All four
		/// interface parameters are marked In, which only keeps the pointers from being marshaled
		/// back; the callee can still call methods on the caller's list objects.
		/// </summary>
		[return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetItemsWithInterruption (
            [MarshalAs(UnmanagedType.BStr),In]
            string argFilter,
            
            [In]
            TEDMS_GetOptions argOptions,
        
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItems,
            
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItemRevisions,

            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argLifeCycleStateChanges,
			
            [MarshalAs(UnmanagedType.Interface),In]
            IEDM_AsyncInterruptor argInterruptor);
		
		/// <summary>
		/// argFeatureName is copied to the callee as an In BSTR, and the answer is a single byte.
		/// </summary>
		[return: MarshalAs (UnmanagedType.I1)]
        bool IsFeatureSupported(
            [MarshalAs(UnmanagedType.BStr),In]
            string argFeatureName);

        /// <summary>
        /// The revision travels as an IULB_ItemRevision interface, not as a GUID string. A caller
        /// can pass a record obtained from CreateItemRevision or from one of the revision lists.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result DownloadItemRevisionURLByRevision (
            [MarshalAs(UnmanagedType.BStr),In]
            string argItemRevisionURL,
	        
            [MarshalAs(UnmanagedType.Interface), In]
            IULB_ItemRevision argItemRevision,
	        
            [MarshalAs(UnmanagedType.BStr),In]
            string argDestinationDirectory,
	        
            [MarshalAs(UnmanagedType.I1),In]
            bool argShowDialog); 

        /// <summary>
        /// argStart and argLimit are plain 32-bit ints passed by value. argTotalCount is a 32-bit
        /// out int, and the accessibility flag is a one-byte Out bool. The callee writes both out
        /// values separately from the IEDM_Result it returns.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetWhereUsedByItemGUID (
			[MarshalAs(UnmanagedType.BStr),In]
			string argItemGUID,
   	        int argStart,
            int argLimit,
			[In]
			TEDMS_GetOptions argOptions,
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItems,
            out int argTotalCount,
            [MarshalAs(UnmanagedType.I1),Out]
            out bool argIsAllParentItemsAccessible);

        /// <summary>
        /// This is the revision-keyed form of the lookup. It has the same start, limit, options and
        /// list arguments but no accessibility out flag, so only the total count comes back beside
        /// the result.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetWhereUsedByRevisionGUID (
			[MarshalAs(UnmanagedType.BStr),In]
			string argRevisionGUID,
   	        int argStart,
            int argLimit,
			[In]
			TEDMS_GetOptions argOptions,
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItems,
            out int argTotalCount);

        /// <summary>
        /// This extends GetWhereUsedByItemGUID with a second In list, argRelations. It is inserted
        /// before the two out parameters, so positional callers of the shorter form cannot reuse
        /// their argument order unchanged.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Interface)]
        IEDM_Result GetWhereUsedByItemGUIDEx (
			[MarshalAs(UnmanagedType.BStr),In]
			string argItemGUID,
   	        int argStart,
            int argLimit,
			[In]
			TEDMS_GetOptions argOptions,
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argItems,
            [MarshalAs(UnmanagedType.Interface),In]
            IInterfaceList argRelations,
            out int argTotalCount,
            [MarshalAs(UnmanagedType.I1),Out]
            out bool argIsAllParentItemsAccessible);

        /// <summary>
        /// This is SendStatisticUseItemRevision with an added type string placed before the Out
        /// error message. The callee allocates that message BSTR, and the caller owns it.
        /// </summary>
        void SendTypedStatisticUseItemRevision (
			[MarshalAs(UnmanagedType.BStr),In]
            string argItemRevision,
			
            [MarshalAs(UnmanagedType.BStr),In]
            string argType,

			[MarshalAs(UnmanagedType.BStr),Out]
            out string argErrorMsg);

	    /// <summary>
	    /// The one-byte return and the Out interface pointer are written independently. When an
	    /// interface is passed back, the callee has AddRef'd it and the caller's wrapper releases
	    /// it.
	    /// </summary>
	    [return: MarshalAs (UnmanagedType.I1)]
		bool HasUserDetails (
            [MarshalAs(UnmanagedType.Interface),Out]
            out IEDM_User argUserDetails);
    }
}
