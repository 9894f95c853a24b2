/*
 * Declares a read-only COM interface for one library path entry. It returns a number, two path
 * strings (libPath and pureLibPath) and an alias name, each read from the wrapped COM object on
 * every call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Lordalia.DE;

namespace Lordalia.DE
{
    /// <summary>
    /// No InterfaceType attribute is given, so the runtime treats the interface as dual.
    /// FNonExtensible states that its dispatch interface has only the listed members.
    /// </summary>
    [ComImport]
    [Guid("FFE0C5F2-DDDE-11D3-A795-00A0C96E4F98")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_LibPath
    {
        [DispId(1610743808)]
        int pathNo
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
        }

        /// <summary>
        /// Both path strings arrive as BSTRs, which the marshaler copies into managed strings and
        /// frees.
        /// </summary>
        [DispId(1610743809)]
        string libPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743810)]
        string pureLibPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743811)]
        string aliasName
        {
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
