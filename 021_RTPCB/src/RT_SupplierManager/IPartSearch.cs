/*
 * Gives COM clients the supplier links selected in a part search, returned as one
 * ISupplierSourceRelationshipList interface pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("88987799-B357-444B-BBAA-6AE7A369D271")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartSearch
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierSourceRelationshipList GetSelectedSupplierLinks();
    }
}
