/*
 * Declares COM-visible, IUnknown-based interfaces through which native or managed clients reach
 * result and search-option objects: a result that carries parameter metadata, two search-option
 * objects that hold a search condition and create typed condition objects, and a result that
 * carries search items, a total-hit figure and search filters. Every string crosses as a BSTR,
 * every bool as a one-byte value, and every object as a COM interface pointer.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identity that COM clients query for, so changing it breaks
    /// existing callers; with InterfaceIsIUnknown, each method takes a vtable slot after IUnknown's
    /// three, in declaration order.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C438463-99D6-4D83-9BBB-E8D258D9EE3A")]
    public interface IEDM_ParametersMetadataResult : IEDM_Result, IEDM_Object
    {
        /// <summary>
        /// Replicate and CopyTo lead each interface here, so they occupy the first two custom
        /// vtable slots; reordering them would misroute calls from clients built against this
        /// layout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
        /// <summary>
        /// BStr means the caller's string arrives as a length-prefixed COM string, and [In] marks
        /// that it is only read, not marshalled back.
        /// </summary>
        void SetMessage([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// I1 marshals the bool as a single byte rather than the four-byte Win32 BOOL, so the
        /// native side must declare a one-byte boolean or values will be misread.
        /// </summary>
        void SetSuccess([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetError([In, MarshalAs(UnmanagedType.BStr)] string argMessage);
        void SetFaultCode([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFaultCode();
        /// <summary>
        /// Callers enumerate the parameter metadata by pairing this count with the index passed to
        /// GetParameterMetadata and SetParameterMetadata.
        /// </summary>
        int GetParameterCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_ParameterMetadata GetParameterMetadata(int argIndex);
        void SetParameterMetadata(int argIndex, [In, MarshalAs(UnmanagedType.Interface)] IEDM_ParameterMetadata argParam);
        /// <summary>
        /// Add and Remove take the metadata object itself rather than an index.
        /// </summary>
        void ParameterMetadataAdd([MarshalAs(UnmanagedType.Interface)] IEDM_ParameterMetadata argRecord);
        void ParameterMetadataRemove([MarshalAs(UnmanagedType.Interface)] IEDM_ParameterMetadata argRecord);
    }

    /// <summary>
    /// Holds a condition plus three factory methods, and declares no paging, ordering or flag
    /// members.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("242E4B0E-91F2-4714-8E79-1D8313A8FF9E")]
    public interface IEDM_RawSearchBaseOptions : IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchCondition GetCondition();
        void SetCondition([MarshalAs(UnmanagedType.Interface)] IEDM_SearchCondition argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionBooleanQuery CreateBooleanCondition();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionStrictQuery CreateStrictCondition();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionWildcardQuery CreateWildcardCondition();
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("07A008A2-6D8C-4FE6-ACD0-90919F359840")]
    public interface IEDM_RawSearchOptions : IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchCondition GetCondition();
        void SetCondition([MarshalAs(UnmanagedType.Interface)] IEDM_SearchCondition argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetExcludeACLEntries();
        void SetExcludeACLEntries([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIncludeAllChildObjects();
        void SetIncludeAllChildObjects([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Offset and page size cross as plain 32-bit integers with no marshalling attribute.
        /// </summary>
        int GetOffset();
        void SetOffset(int argValue);
        int GetPageSize();
        void SetPageSize(int argValue);
        /// <summary>
        /// The search order is exchanged as a single BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSearchOrder();
        void SetSearchOrder([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionBooleanQuery CreateBooleanCondition();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionStrictQuery CreateStrictCondition();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionWildcardQuery CreateWildcardCondition();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchConditionRangeQuery CreateRangeCondition();
        /// <summary>
        /// This getter and setter pair follows the Create methods, so it takes the last two vtable
        /// slots; new members must also go after it to keep existing slots stable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIncludeFilters();
        void SetIncludeFilters([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    /// <summary>
    /// Repeats the result members in the same order as the parameter-metadata result, then adds
    /// search-item and search-filter collections.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BA5AE26A-B3AA-444A-AAE9-470BE37EAA74")]
    public interface IEDM_RawSearchResult : IEDM_Result, IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
        void SetMessage([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([In, MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetError([In, MarshalAs(UnmanagedType.BStr)] string argMessage);
        void SetFaultCode([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFaultCode();
        /// <summary>
        /// The items are read and replaced by index, deleted by index, appended by object, or
        /// cleared all at once.
        /// </summary>
        int GetSearchItemCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchItem GetSearchItem(int argIndex);
        void SetSearchItem(int argIndex, [MarshalAs(UnmanagedType.Interface)] IEDM_SearchItem argRecord);
        void DeleteSearchItem(int argIndex);
        void AddSearchItem([MarshalAs(UnmanagedType.Interface)] IEDM_SearchItem argRecord);
        void ClearSearchItems();
        /// <summary>
        /// The total hit count is held apart from the item count, with its own getter and setter.
        /// </summary>
        int GetTotalHits();
        void SetTotalHits(int argValue);
        /// <summary>
        /// Filters can be read by index, appended, deleted by index or cleared, but there is no
        /// index-based setter for them.
        /// </summary>
        int GetSearchFilterCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_SearchFilterField GetSearchFilter(int argIndex);
        void ClearSearchFilters();
        void AddSearchFilter([MarshalAs(UnmanagedType.Interface)] IEDM_SearchFilterField argRecord);
        void DeleteSearchFilter(int argIndex);
    }
}
