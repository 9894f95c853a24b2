/*
 * Declares library metadata with members like ILibraryData's but in another order, so the two
 * vtable layouts differ and the interfaces are not interchangeable.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("C9708A65-8043-4620-9797-364E2DCAA3F5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryMetadata
    {
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Activated();
        [return: MarshalAs(UnmanagedType.BStr)]
        String FilePath();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GUID();
        RT_IntegratedLibrary.TLibraryType Kind();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Name();
        Int32 KeyFieldCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetKeyField([In] Int32 argIndex);
    }
}
