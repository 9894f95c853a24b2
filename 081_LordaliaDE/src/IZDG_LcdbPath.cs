/*
 * Declares a read-only COM interface for one lcdb path entry. It returns a number, two path
 * strings (lcdbPath and pureLcdbPath) and an alias name, each fetched from the wrapped COM object
 * on every read.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Lordalia.DE;

namespace Lordalia.DE
{
    /// <summary>
    /// Without an InterfaceType attribute, the runtime treats a ComImport interface as dual.
    /// FNonExtensible states that the dispatch interface exposes no members beyond those listed.
    /// </summary>
    [ComImport]
    [Guid("8433FFB1-3F9C-4F0C-8BF4-E7F608B490C0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_LcdbPath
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
        string lcdbPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610743809)]
            get;
        }

        [DispId(1610743810)]
        string pureLcdbPath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743811)]
        string aliasName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743811)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
