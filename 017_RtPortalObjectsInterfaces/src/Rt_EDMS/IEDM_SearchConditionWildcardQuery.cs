/*
 * Has the same shape as IEDM_SearchConditionStrictQuery, with one IEDM_SearchConditionTerm from
 * GetTerm and no setter. Its own Guid lets COM callers tell the two condition kinds apart by
 * interface.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("831E02BD-8191-4FDF-9BF5-BDD9470EE93B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchConditionWildcardQuery : IEDM_SearchCondition, IEDM_Object
{
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionTerm GetTerm();
} // IEDM_SearchConditionWildcardQuery
