/*
 * Declares a COM table of property-name pairs. The enumeration members of the base are declared
 * again with new at their DispIds. AddPropNamePair is the only member with its own 0x6003 DispId,
 * and it passes a source and a target property name to the COM object.
 */
namespace Lordalia.LE
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("BAFC6E31-831C-11D4-830A-00E02932A7B8"), TypeLibType((short) 0x10c0), ComImport]
    public interface IZDG_LcdbPropConvTable : IZDG_LcdbEnumObjects
    {
        [DispId(0x60020000)]
        new int Count { [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Items come back as IDispatch objects, which callers cast to the interface they need.
        /// </summary>
        [DispId(0)]
        new object this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(0x60020003)]
        new object First { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020004)]
        new object Next { [DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
        new void Reset();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020006)]
        new void Skip([In] int celt);
        /// <summary>
        /// Unlike the other string parameters in these interfaces, these two carry no [In]
        /// attribute. Both are still marshaled as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        void AddPropNamePair([MarshalAs(UnmanagedType.BStr)] string bstrSourcePropName, [MarshalAs(UnmanagedType.BStr)] string bstrTargetPropName);
    }
}
