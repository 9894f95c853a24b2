/*
 * Gives a read-only COM view of one library path entry: a number, two path strings and an alias
 * name. Each property read calls into the native object, since no managed field caches a value.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.LE
{
    [Guid("FFE0C5F2-DDDE-11D3-A795-00A0C96E4F98")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LibPath
    {
        [DispId(1610743808)]
        int pathNo
        {
            [DispId(1610743808)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// libPath and pureLibPath are separate native properties with distinct DispIds, and
        /// nothing shown relates one to the other.
        /// </summary>
        [DispId(1610743809)]
        string libPath
        {
            [DispId(1610743809)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743810)]
        string pureLibPath
        {
            [DispId(1610743810)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743811)]
        string aliasName
        {
            [DispId(1610743811)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
