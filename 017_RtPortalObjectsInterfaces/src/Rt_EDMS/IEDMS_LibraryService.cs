/*
 * COM contract for library work against the server. Items and tags are created, listed and changed
 * through calls that return their results in out interface and BSTR arguments. CreateTag,
 * CreateTags, CreateSimpleParameter and CreateSimpleParameters build the input types that
 * AddOrUpdateTag, RemoveTags, UpdateItemTags and ExecuteJsonRequestToOctopart take. Results come
 * back as IEDMS_LibraryItem, IEDMS_LibraryItems and IEDMS_Tags objects. Because the interface is
 * IUnknown-only, with no IDispatch, late-bound scripting clients cannot call it.
 */
namespace Rt_EDMS
{
    /// <summary>
    /// Library and tag operations against the server, plus passthrough JSON requests to the Alnevio
    /// and Octopart services. Nearly every call returns a one-byte success flag and reports failure
    /// text through an out BSTR argErrorMsg. The outputs are only meaningful when the flag is true.
    /// Member order is the vtable layout, so changes must append at the end.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("3A46911F-3C41-431C-86D9-6F0624A8FBE6")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IEDMS_LibraryService
    { 
        //
        // Summary:
        //     Create new component in specified service
        //
        // Parameters:
        //   argRevisionId:
        //     revision id of the part
        //
        //   argItem:
        //     created item
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CreateItem([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionId, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)][System.Runtime.InteropServices.OutAttribute()] out IEDMS_LibraryItem argItem, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Remove component in specified service
        //
        // Parameters:
        //   argRevisionId:
        //     revision id of the component
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RemoveItem([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionId, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Add component to personal library
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AddToMyLibrary([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argLibraryItemID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Remove component from personal library
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RemoveFromMyLibrary([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argLibraryItemID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Get components
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetItems([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)][System.Runtime.InteropServices.OutAttribute()] out IEDMS_LibraryItems argItems, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Add tag to component
        //
        // Parameters:
        //   argTag:
        //     tag
        //
        //   argResultTag:
        //     tag
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AddOrUpdateTag([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_Tag argTag, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)][System.Runtime.InteropServices.OutAttribute()] out IEDMS_Tag argResultTag, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Gets tags
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetTags([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)][System.Runtime.InteropServices.OutAttribute()] out IEDMS_Tags argTags, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Remove tags from component
        //
        // Parameters:
        //   argTags:
        //     tags
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RemoveTags([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_Tags argTags, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Update tags for specified component
        //
        // Parameters:
        //   argLibraryItemID:
        //     GUID of library item corresponding to a component revision
        //
        //   argTags:
        //     tags
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool UpdateItemTags([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argLibraryItemID, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_Tags argTags, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Get tags by specified component
        //
        // Parameters:
        //   argRevisionID:
        //     GUID of component revision
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetTagsByRevisionId([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)][System.Runtime.InteropServices.OutAttribute()] out IEDMS_Tags argTags, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Create new tag object
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_Tag CreateTag();
        //
        // Summary:
        //     Create new tags object
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_Tags CreateTags();
        //
        // Summary:
        //     Execute JSON request to Alnevio
        //
        // Parameters:
        //   argEndPointName:
        //     end point name
        //
        //   argRequest:
        //     request
        //
        //   argResponse:
        //     response
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ExecuteJsonRequestToAlnevio([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argEndPointName, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRequest, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argResponse, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Execute JSON request to Octopart
        //
        // Parameters:
        //   argEndPointName:
        //     end point name
        //
        //   argParamList:
        //     parameter list for executed query
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ExecuteJsonRequestToOctopart([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argEndPointName, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IEDMS_SimpleParameters argParamList, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argResponse, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Execute extended JSON request to Octopart
        //
        // Parameters:
        //   argEndPointName:
        //     end point name
        //
        //   argRequest:
        //     request in JSON format
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ExecuteJsonRequestToOctopartExt([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argEndPointName, [System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRequest, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argResponse, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        //
        // Summary:
        //     Create new SimpleParameter object
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_SimpleParameter CreateSimpleParameter();
        //
        // Summary:
        //     Create new SimpleParameters object
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IEDMS_SimpleParameters CreateSimpleParameters();
        /// <summary>
        /// This call takes a revision GUID, a one-byte argScrap flag and an out error text. Both
        /// argScrap and the result are marshaled as I1, so a native caller passes and reads single
        /// bytes, not a two-byte VARIANT_BOOL or a four-byte BOOL. For example, true is written as
        /// the byte 1, and the interop marshaler reads any nonzero byte as true and zero as false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ComponentRevisionChangeState([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionGUID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argScrap, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
        /// <summary>
        /// The whole input travels as one JSON text in a single BSTR, so only the implementation
        /// defines its shape. Unlike the Alnevio and Octopart calls, there is no out response here:
        /// only the flag and the error text come back.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ProjectUsedComponents([System.Runtime.InteropServices.InAttribute()][System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argJSONDocument, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)][System.Runtime.InteropServices.OutAttribute()] out string argErrorMsg);
    }

}
