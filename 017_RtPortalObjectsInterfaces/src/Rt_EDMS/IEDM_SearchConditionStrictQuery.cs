/*
 * Declares a COM search condition that exposes only a single IEDM_SearchConditionTerm through
 * GetTerm. It declares no setter for the term.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("543F73E9-54A5-46C2-AD7C-7CA34DCA45B5")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchConditionStrictQuery : IEDM_SearchCondition, IEDM_Object
{
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IEDM_SearchConditionTerm GetTerm();
} // IEDM_SearchConditionStrictQuery
