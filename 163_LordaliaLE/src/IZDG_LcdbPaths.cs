/*
 * Declares the COM collection of paths, with Application and Parent links, a count, a default
 * indexer and a .NET enumerator. Each member is declared again with new at the base DispIds to
 * keep the vtable order.
 */
namespace Lordalia.LE
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x10c0), Guid("CE5A44EE-CDB3-481D-8236-3FB1A42F671C")]
    public interface IZDG_LcdbPaths : IZDG_EnumObj
    {
        [DispId(0x60020000)]
        new object Application { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020001)]
        new object Parent { [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020002)]
        new int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020002)] get; }
        /// <summary>
        /// Unlike the other collections, this default indexer names its argument ulID and is itself
        /// marked new. It returns an IDispatch object that callers cast.
        /// </summary>
        [DispId(0)]
        new object this[[In] int ulID] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
