/*
 * Describes a whole library for COM callers. It gives identity, kind, file path and activation
 * state, and steps through components with First and Next. It also offers GUID lookup, key fields,
 * a sub-library list and a visible-column string.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("F0A9FBB2-210C-491F-85FC-FEB008B082CD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryData
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        String GUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Name();
        RT_IntegratedLibrary.TLibraryType Kind();
        [return: MarshalAs(UnmanagedType.BStr)]
        String FilePath();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean Activated();
        /// <summary>
        /// Next takes no argument, so the implementing object itself holds the iteration position
        /// between calls. Interleaved walks over the same instance share that position.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryComponentData First();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryComponentData Next();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ISubLibraryDataList SubLibraryList();
        /// <summary>
        /// KeyFieldCount pairs with the index argument of GetKeyField.
        /// </summary>
        Int32 KeyFieldCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetKeyField([In] Int32 argIndex);
        /// <summary>
        /// Looks a component up by its GUID string instead of walking First/Next.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.ILibraryComponentData FindComponentByGUID([In] [MarshalAs(UnmanagedType.BStr)] String argGUID);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetVisibleColumns();
    }
}
