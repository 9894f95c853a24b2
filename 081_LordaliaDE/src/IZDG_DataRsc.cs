/*
 * Declares a read-only COM interop interface for a data resource object. It has integer and string
 * settings that are fetched from the external object on every read. Strings are marshalled as
 * BSTRs. Name, Application and Parent are declared first and take the lower DispIds. The settings
 * follow, and this order has to match the COM vtable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("FFE0C5FD-DDDE-11D3-A795-00A0C96E4F98")]
    [TypeLibType(4288)]
    [ComImport]
    public interface IZDG_DataRsc : IZDG_BaseRsc
    {
        string Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743808)] get; }
        object Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743809)] get; }
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743810)] get; }
        /// <summary>
        /// Each member from here on has only a getter, so the settings cannot be changed through
        /// this interface. The ints are handed back unchecked and unconverted.
        /// </summary>
        int nlogicStartChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809344)] get; }
        int nlogicEndChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809345)] get; }
        int busStartChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809346)] get; }
        int busEndChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809347)] get; }
        int bitEndChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809348)] get; }
        int rangeEndChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809349)] get; }
        int rangeStepChar { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809350)] get; }
        int lcdbPropCopy { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809351)] get; }
        /// <summary>
        /// Each string setting arrives as a BSTR, and a null BSTR becomes a null string.
        /// </summary>
        string noMountAliasName { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809352)] get; }
        string noMountAliasValue { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809353)] get; }
        string powerSupplyPinProp { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809354)] get; }
        string powerSupplyPinPropSecond { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809355)] get; }
    }
}
