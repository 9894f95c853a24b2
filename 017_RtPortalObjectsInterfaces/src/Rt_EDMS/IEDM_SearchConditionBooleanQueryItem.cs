/*
 * Declares one entry of a boolean query, made of a nested IEDM_SearchCondition and a
 * TEDM_SearchConditionOccur value. The Create methods return the four condition kinds declared
 * alongside it, including another boolean query, which allows nesting.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("D2C114BE-83B6-489C-9462-ED2976227668")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchConditionBooleanQueryItem : IEDM_Object
{
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchCondition GetCondition();
    void SetCondition(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_SearchCondition argValue);
    /// <summary>
    /// TEDM_SearchConditionOccur has no MarshalAs attribute, so the default enum marshaling applies
    /// and the value is sent as its underlying integer.
    /// </summary>
    TEDM_SearchConditionOccur GetOccur();
    void SetOccur(
            TEDM_SearchConditionOccur argValue);
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionBooleanQuery CreateBooleanCondition();
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionStrictQuery CreateStrictCondition();
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionWildcardQuery CreateWildcardCondition();

    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionRangeQuery CreateRangeCondition();
} // IEDM_SearchConditionBooleanQueryItem
