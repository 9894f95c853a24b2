/*
 * Declares the COM interface for one part. It offers a name, properties reached by position, by
 * name or as a collection, component-name values and a CSV export. Every member is a call into the
 * COM object, so the layout is what matters: members sit in vtable order, and named parameterized
 * properties are split into get_/set_ methods that share one DispId.
 */
namespace Lordalia.LE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("86F66932-CECD-11D3-82C6-00E02932A7B8"), TypeLibType((short) 0x10c0)]
    public interface IZDG_LcdbPart : IZDG_LcdbObject
    {
        /// <summary>
        /// objectType and Owner are declared again with new, in the same order and at the base
        /// DispIds. A ComImport interface takes no vtable slots from its base, so dropping or
        /// moving these would shift every later slot.
        /// </summary>
        [DispId(0x60020000)]
        new int objectType { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] get; }
        [DispId(0x60020001)]
        new object Owner { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60030000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60030001)]
        int PropertyCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)] get; }
        /// <summary>
        /// The indexer returns a typed property by position. IndexerName exposes it as
        /// PropertyByIndex, which keeps it apart from the get_PropertyValueByIndex string accessor
        /// below.
        /// </summary>
        [DispId(0x60030002), IndexerName("PropertyByIndex")]
        IZDG_LcdbProperty this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60030003)]
        IZDG_LcdbProperties Properties { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The getter and setter of the named property PropertyValue share DispId 0x60030004.
        /// SpecialName marks them as accessors, because C# cannot declare a named indexed property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x60030004)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PropertyValue([In, MarshalAs(UnmanagedType.BStr)] string bstrName);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x60030004)]
        void set_PropertyValue([In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In, MarshalAs(UnmanagedType.BStr)] string pbstrValue);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x60030006)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PropertyValueByIndex([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x60030006)]
        void set_PropertyValueByIndex([In] int Index, [In, MarshalAs(UnmanagedType.BStr)] string pbstrValue);
        [DispId(0x60030008)]
        IZDG_LcdbComponents Components { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60030009)]
        int CompNamePropCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)] get; }
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6003000a)]
        int get_CompNamePropIndex([In] int iCompNameNo);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6003000b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CompNamePropValue([In] int iCompNameNo);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6003000b)]
        void set_CompNamePropValue([In] int iCompNameNo, [In, MarshalAs(UnmanagedType.BStr)] string pbstrValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000d)]
        void ExportCsvFile([In, MarshalAs(UnmanagedType.BStr)] string bstrCsvFilePath);
    }
}
