namespace Rt_EDMS
{
    /// <summary>An interface used to contain suggestion results</summary>
    [System.Runtime.InteropServices.GuidAttribute("E5586510-B64B-41F6-9DD7-CA08E7851476")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IEDM_SuggestionsResult : Rt_EDMS.IEDM_Result, Rt_EDMS.IEDM_Object
    {
        /// <summary>Replicate can be used to create a cloned SuggestionsResult</summary>
        /// <returns>A cloned SuggestionsResult</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_EDMS.IEDM_Object Replicate();
        
        /// <summary>This method copies the contents of the current SuggestionsResult into the argObject parameter</summary>
        /// <param name="argObject">A SuggestionsResult into which to copy the contents to</param>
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
        
        /// <summary>Sets a currently unused error code associated with the SuggestionResult object</summary>
        /// <param name="argValue">An arbitrary error code</param>
        void SetFaultCode([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Gets a currently unused error code associated with the SuggestionResult object</summary>
        /// <returns>An arbitrary error code</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFaultCode();
        
        /// <summary>Get the number of suggested values</summary>
        /// <returns>1 for file name pattern</returns>
        int GetSuggestionCount();
        
        /// <summary>Gets the suggestion value at the specified index</summary>
        /// <param name="argIndex">The index to retrieve the suggestions value from, starting from 0</param>
        /// <returns>argIndex 0 is implemented for file name pattern</returns>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSuggestion(int argIndex);
        
        /// <summary>Sets the suggestion value at the specified index</summary>
        /// <param name="argIndex">The index to set the suggestion item at, starting from 0</param>
        /// <param name="argValue">A string value to set at the specified index</param>
        void SetSuggestion(int argIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Deletes the suggestion item at the specified index</summary>
        /// <param name="argIndex">The index to delete the suggestion item at, starting from 0</param>
        void DeleteSuggestion(int argIndex);
        
        /// <summary>Adds in a new suggestion value</summary>
        /// <param name="argValue">A string value to add as a new suggestion item</param>
        void AddSuggestion([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>Clears all suggestion items</summary>
        void ClearSuggestions();
    }
}
