/*
 * Indexed list of SDK core objects; each item reports its object kind, which tells a caller what
 * richer interface to query.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_MBA2.SDK;

[Guid("CAE720B1-D890-4E46-B991-CB2635165FCE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA2_SDK_ArrayList
{
    int GetCount();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA2_SDK_CoreObject GetItems(int argIndex);
}
