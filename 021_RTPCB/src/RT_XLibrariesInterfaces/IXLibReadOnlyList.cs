/*
 * Gives COM callers indexed, read-only access to IXLibObject items: GetCount reports the size and
 * GetItem fetches one by int index.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{
    [Guid("C55734D2-8D6B-4CBB-9A81-D2A42E890C00"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibReadOnlyList : IXLibObject
    {

        int GetCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibObject GetItem([In] int argIndex);
    }
}
