/*
 * Declares a COM interface for a collection of components that managed code reaches through an
 * existing COM object rather than implementing itself. It offers a count, indexed access, a
 * standard .NET enumerator and explicit `First`, `Next`, `Reset` and `Skip` members, all returning
 * elements as IDispatch objects.
 */
namespace Lordalia.LE
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// `ComImport` plus this GUID binds the interface to an already registered COM type, so the
    /// GUID must stay unchanged.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10C0), Guid("7B288662-C41A-11D4-831D-00E02932A7B8")]
    public interface IZDG_LcdbComponents : IZDG_LcdbEnumObjects
    {
        [DispId(0x60020000)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] get; }

        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers that index the object
        /// reach this getter.
        /// </summary>
        [DispId(0)]
        object this[[In] int Index] { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// DispId -4 is the standard new-enum slot; the custom marshaler turns the COM enum variant
        /// into an `IEnumerator` so `foreach` works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        IEnumerator GetEnumerator();

        [DispId(0x60020003)]
        object First { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020004)]
        object Next { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020005)]
        void Reset();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
        void Skip([In] int celt);
    }
}
