/*
 * Declares the COM collection of properties, with a count, a default indexer, .NET enumeration and
 * the cursor members First, Next, Reset and Skip. It adds nothing to its base but declares every
 * member again with new so that the vtable slots and DispIds match.
 */
namespace Lordalia.LE
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType((short) 0x10c0), Guid("7B288665-C41A-11D4-831D-00E02932A7B8"), ComImport]
    public interface IZDG_LcdbProperties : IZDG_LcdbEnumObjects
    {
        [DispId(0x60020000)]
        new int Count { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0)]
        new object this[[In] int Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// The custom marshaler turns the COM enumerator returned under DispId -4 into an
        /// IEnumerator, so foreach over this collection yields late-bound objects.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(0x60020003)]
        new object First { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020004)]
        new object Next { [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
        new void Reset();
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
        new void Skip([In] int celt);
    }
}
