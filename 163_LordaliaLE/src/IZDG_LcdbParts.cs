/*
 * Declares the COM collection of parts, with a count, a default indexer, .NET enumeration and the
 * cursor members First, Next, Reset and Skip. Every member is declared again with new at the base
 * DispIds so that the vtable slots line up.
 */
namespace Lordalia.LE
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("7B288661-C41A-11D4-831D-00E02932A7B8"), TypeLibType((short) 0x10c0)]
    public interface IZDG_LcdbParts : IZDG_LcdbEnumObjects
    {
        [DispId(0x60020000)]
        new int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] get; }
        /// <summary>
        /// DispId 0 makes this the default member. It returns a late-bound object, which callers
        /// cast to the interface they expect.
        /// </summary>
        [DispId(0)]
        object this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// DispId -4 marks the enumerator member. The custom marshaler wraps the COM enumerator as
        /// an IEnumerator so that foreach works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(0x60020003)]
        new object First { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020004)]
        new object Next { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        new void Reset();
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
        new void Skip([In] int celt);
    }
}
