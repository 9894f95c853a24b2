/*
 * Common COM base for the search condition kinds, so that a boolean query item can hold any of
 * them through one interface type.
 */
using System.Runtime.InteropServices;

namespace Rt_EDMS;

[ComVisible(true)]
[Guid("A09D6339-C4AF-46CF-88CD-3E0564480EBA")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IEDM_SearchCondition : IEDM_Object
{
    [return: MarshalAs(UnmanagedType.Interface)]
    new IEDM_Object Replicate();
    void CopyTo(
        [MarshalAs(UnmanagedType.Interface)]
            IEDM_Object argObject);
}
