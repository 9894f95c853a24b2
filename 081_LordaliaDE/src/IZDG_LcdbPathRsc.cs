/*
 * Declares a read-only COM interface for a resource that holds lcdb paths. It reports a name, an
 * application and a parent object, a current directory, and the paths themselves. Paths can be
 * read as a whole collection through lcdbPaths, one at a time through an indexer whose argument is
 * named pathNo, or through get_lcdbPathByIndex and get_lcdbPathNo, which take an argument named
 * Index. lcdbPathCount returns a count, and each call goes to the wrapped COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Lordalia.DE;

namespace Lordalia.DE
{
    /// <summary>
    /// The Guid and member order must match the COM definition, since early-bound calls use vtable
    /// slots in declaration order. The three getters at the top therefore stay ahead of the members
    /// specific to this interface.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [Guid("BC3E82C9-5F95-4376-84E6-09C36D09E513")]
    public interface IZDG_LcdbPathRsc : IZDG_BaseRsc
    {
        [DispId(1610743808)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Application and Parent are typed object because they are marshaled as IDispatch. Callers
        /// reach their members late-bound, or cast to a known COM interface, which triggers a
        /// QueryInterface.
        /// </summary>
        [DispId(1610743809)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610743810)]
        object Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1610809344)]
        string currentDir
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809344)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610809345)]
        IZDG_LcdbPaths lcdbPaths
        {
            [DispId(1610809345)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// IndexerName gives this indexer the metadata name lcdbPath, so COM callers see a lcdbPath
        /// property with one argument. That argument is named pathNo, while the two get_ methods
        /// below take one named Index, so the two kinds of argument should not be mixed.
        /// </summary>
        [IndexerName("lcdbPath")]
        [DispId(1610809346)]
        IZDG_LcdbPath this[[In] int pathNo]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809346)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This method and get_lcdbPathNo take their Index argument by value as a plain int, and
        /// both are called as methods because C# has no parameterised properties.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbPath get_lcdbPathByIndex([In] int Index);

        [DispId(1610809348)]
        int lcdbPathCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809348)]
            get;
        }

        [SpecialName]
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_lcdbPathNo([In] int Index);

        [DispId(1610809350)]
        int vGatePathNo
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809350)]
            get;
        }
    }
}
