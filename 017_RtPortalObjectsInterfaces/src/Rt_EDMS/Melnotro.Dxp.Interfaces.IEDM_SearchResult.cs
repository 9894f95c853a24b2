namespace Rt_EDMS
{
    /// <summary>An interface used to contain document search results</summary>
    [System.Runtime.InteropServices.GuidAttribute("8AD99921-B789-48EB-A66C-AE774200DF21")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IEDM_SearchResult : Rt_EDMS.IEDM_Result, Rt_EDMS.IEDM_Object
    {
        /// <summary>Replicate can be used to create a cloned search result item</summary>
        /// <returns>A cloned search result interface</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_EDMS.IEDM_Object Replicate();
        
        /// <summary>This method copies the contents of the current search result into the object parameter</summary>
        /// <param name="argObject">A search result item to copy into</param>
        void CopyTo([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_Object argObject);
        
        /// <summary>This method sets an additional error information associated with an EDMSession, without any associated error code or return value</summary>
        /// <param name="argValue">Error description</param>
        void SetMessage([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Sets whether search succeeded</summary>
        /// <param name="argValue">Was search successful</param>
        void SetSuccess([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>This method retrieves an additional error information associated with an EDMSession</summary>
        /// <returns>Error description</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetMessage();
        
        /// <summary>Gets whether the search succeeded</summary>
        /// <returns>True if search was successful</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSuccess();
        
        /// <summary>Sets the specified error description and sets success to false</summary>
        /// <param name="argMessage">Error description</param>
        void SetError([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argMessage);
        
        /// <summary>Sets a currently unused error code associated with the SearchResult object</summary>
        /// <param name="argValue">An arbitrary error code</param>
        void SetFaultCode([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Gets a currently unused error code associated with the SearchResult object</summary>
        /// <returns>An arbitrary error code</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFaultCode();
        
        /// <summary>Get number of search result items</summary>
        /// <returns>The total number of search result items</returns>
        int GetSearchItemCount();
        
        /// <summary>Gets the result item at the specified index</summary>
        /// <param name="argIndex">The index to retrieve the result item from, starting from 0</param>
        /// <returns>A SearchResultItem object</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IEDM_SearchItem GetSearchItem(int argIndex);
        
        /// <summary>Sets the result item at the specified index</summary>
        /// <param name="argIndex">The index to specify the new result item to, starting from 0</param>
        /// <param name="argRecord">The SearchResultItem object</param>
        void SetSearchItem(int argIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_SearchItem argRecord);
        
        /// <summary>Deletes the result item at the specified index</summary>
        /// <param name="argIndex">The index where a result item should be deleted from, starting from 0</param>
        void DeleteSearchItem(int argIndex);
        
        /// <summary>Add a new result item</summary>
        /// <param name="argRecord">The SearchResultItem object</param>
        void AddSearchItem([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_EDMS.IEDM_SearchItem argRecord);
        
        /// <summary>Clears all result items</summary>
        void ClearSearchItems();
        
        /// <summary>Get maximum number of hits in the search result</summary>
        /// <returns>Maximum number hits if search is larger</returns>
        int GetTotalHits();
        
        /// <summary>Sets the maximum number of hits in the search result</summary>
        /// <param name="argValue">the number search result items if search is larger than this value</param>
        void SetTotalHits(int argValue);
        
        /// <summary>Gets flags that include only SearchResultItems that exists in Explorer</summary>
        /// <returns>Only SearchResultItems if true</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetCatOnly();
        
        /// <summary>Sets flags that include only SearchResultItems that exists in Explorer</summary>
        /// <param name="argValue">True if value is true</param>
        void SetCatOnly([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>Gets if SearchResultFacets should NOT be calculated</summary>
        /// <returns>True will skip the calculation of SearchResultFacets</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetNoFacetRecalc();
        
        /// <summary>Sets if SearchResultFacets should NOT be calculated</summary>
        /// <param name="argValue">True will skip the calculation of SearchResultFacets</param>
        void SetNoFacetRecalc([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    }
}
