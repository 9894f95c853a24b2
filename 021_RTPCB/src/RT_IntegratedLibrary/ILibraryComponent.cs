/*
 * Declares a COM interface that reads a component's library reference, library name, library
 * identifier, and identifier kind.
 */
using System;
using System.Runtime.InteropServices;
using RT_Library;

namespace RT_IntegratedLibrary
{
    [Guid("DE95F829-EFCE-4125-BF60-9EE1D1BF0779")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryComponent
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_LibReference();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_LibraryName();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Get_LibraryIdentifier();
        /// <summary>
        /// The kind is the TLibIdentifierKind enum from RT_Library, the same type that
        /// ILibraryModelData.LocationType returns.
        /// </summary>
        TLibIdentifierKind Get_LibIdentifierKind();
    }
}
