namespace Rt_EDMS
{
    /// <summary>An interface containing name-value pairs that can be used to modify the way a document search is conducted</summary>
    [System.Runtime.InteropServices.GuidAttribute("E7906ECF-83E2-40F7-80D4-D358EE4F8C67")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IEDM_SearchOptions : Rt_EDMS.IEDM_Object
    {
        /// <summary>A SearchOptions object must be replicated using this method before it can be use in any Vault or ISession method</summary>
        /// <returns>A replicated SearchOptions item</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_EDMS.IEDM_Object Replicate();
        
        /// <summary>Copies the contents of this SearchOption object into another one supplied to this method</summary>
        /// <param name="argObject">A SearchOptions item to copy into</param>
        void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_Object argObject);
        
        /// <summary>Sets what metadata record types to search against</summary>
        /// <param name="argValue">The type of objects to include in the result set (for example EdmObjectClass_File for documents)</param>
        void SetObjectClassSet([System.Runtime.InteropServices.In()] Rt_EDMS.TEDM_ObjectClassSet argValue);
        
        /// <summary>Gets what metadata record types to search against</summary>
        /// <returns>The type of objects to include in the result set (for example EdmObjectClass_File for documents)</returns>
        Rt_EDMS.TEDM_ObjectClassSet GetObjectClassSet();
        
        /// <summary>Sets a filter that controls what documents are returned from a search</summary>
        /// <param name="argValue">A Valid filter string containing the document search criteria</param>
        void SetSearchFilter([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Gets the current filter that controls what documents are returned from a search</summary>
        /// <returns>A Valid filter string containing the document search criteria</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSearchFilter();
        
        /// <summary>Sets the search result ordering</summary>
        /// <param name="argValue">A Valid search order expression</param>
        void SetSearchOrder([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Gets the current search result ordering</summary>
        /// <returns>A Valid search order expression</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSearchOrder();
        
        /// <summary>Sets a page size value used for grouping several results together in a paged layout</summary>
        /// <param name="argValue">A page size value appropriate for the designated results layout type</param>
        void SetPageSize([System.Runtime.InteropServices.In()] int argValue);
        
        /// <summary>Gets the current page size value used for grouping several results together in a paged layout</summary>
        /// <returns>A page size value appropriate for the designated results layout type</returns>
        int GetPageSize();
        
        /// <summary>Sets a page index value used for grouping several results together in a paged layout</summary>
        /// <param name="argValue">A page index value less than the page size value</param>
        void SetPageIndex([System.Runtime.InteropServices.In()] int argValue);
        
        /// <summary>Gets the current page index value used for grouping several results together in a paged layout</summary>
        /// <returns>A page index value less than the page size value</returns>
        int GetPageIndex();
        
        /// <summary>Sets flags to include only SearchResultItems that exists in Explorer</summary>
        /// <param name="argValue">True will only include SearchResultItems</param>
        void SetCatOnly([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>Gets flags to include only SearchResultItems that exists in Explorer</summary>
        /// <returns>Status if value is true or not</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCatOnly();
        
        /// <summary>Sets if SearchResultFacets should be calculated</summary>
        /// <param name="argValue">True will skip the calculation of SearchResultFacets</param>
        void SetNoFacetRecalc([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>Gets if SearchResultFacets should be calculated</summary>
        /// <returns>Status if value is true or not</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetNoFacetRecalc();
    }
}
