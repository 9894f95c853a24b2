/*
 * Declares managed views of dual COM interfaces so .NET code can call objects of the host
 * application either early-bound through the vtable or late-bound through IDispatch. No member has
 * a managed body: each is marked InternalCall with the Runtime code type, so the runtime forwards
 * every call to the COM object and marshals BSTR results to strings and IDispatch pointers to
 * object. The two collection interfaces expose Count, a default indexer and a DISPID_NEWENUM
 * enumerator, which lets callers use foreach. Values returned as object must be cast by the caller
 * to the matching interface declared here or elsewhere in the namespace.
 */
namespace Lordalia.DE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID is the interface ID the runtime asks the COM object for when a reference is cast to
    /// this type. With ComImport, the vtable slots follow declaration order, so reordering,
    /// inserting or removing members breaks early-bound calls unless the type library matches.
    /// </summary>
    [ComImport, Guid("2FBE6D2C-6A32-43F5-B010-BA0222929C65"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_CmpPanelRsc : IZDG_BaseRsc
    {
        /// <summary>
        /// Members in the 0x60010000 DispId range are declared before those in the 0x60020000
        /// range. Early-bound calls find their slot by this order, while late-bound callers find
        /// the member by its DispId.
        /// </summary>
        [DispId(0x60010000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60010001)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010002)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010002)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020000)]
        string keyProperty { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        string defaultKey { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// IndexerName gives the underlying property the name searchProperty instead of Item, while
        /// C# callers still write obj[value, bUseDefKey]. As a COM interop parameter, the bool is
        /// marshaled as a VARIANT_BOOL by default.
        /// </summary>
        [IndexerName("searchProperty")]
        [DispId(0x60020002)]
        IZDG_CmpPanelProps this[[In, MarshalAs(UnmanagedType.BStr)] string value, [In] bool bUseDefKey] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// C# allows only one indexer per type, so this second two-argument property getter is
        /// declared as a SpecialName method with the get_ prefix. It still takes its own vtable
        /// slot right after searchProperty.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x60020003)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_CmpPanelProps get_addProperty([In, MarshalAs(UnmanagedType.BStr)] string value, [In] bool bUseDefKey);

        [DispId(0x60020004)]
        int canApply { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)] get; }

        [DispId(0x60020005)]
        bool fillPropertyValue { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020005)] get; }
    }

    /// <summary>
    /// The base interface is IZDG_Window rather than the IZDG_BaseRsc used by the resource-style
    /// interfaces in this namespace. The same rule of declaration order deciding vtable layout
    /// applies.
    /// </summary>
    [ComImport, Guid("00EA6A50-6FB6-11D2-8143-004005405CCA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IZDG_CommandBar : IZDG_Window
    {
        [DispId(0x60010000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60010001)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60010002)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010002)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010003)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Visible is the only settable member in these declarations. The getter and setter share
        /// one DispId, so late-bound get and put address the same property, and [param: In] marks
        /// the new value as input only.
        /// </summary>
        [DispId(0x60010004)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010004)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010004)] [param: In] set; }

        [DispId(0x60020000)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)] get; }
    }

    /// <summary>
    /// This is a COM collection: Count, the DispId 0 indexer and the DispId -4 enumerator together
    /// let callers either index into it or enumerate it.
    /// </summary>
    [ComImport, Guid("13E2A430-6FB6-11D2-8143-004005405CCA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IZDG_CommandBars : IZDG_EnumObj
    {
        [DispId(0x60010000)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010000)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010001)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010002)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010002)] get; }

        /// <summary>
        /// DispId 0 makes this the default member, so late-bound clients can index the collection
        /// without naming a property. Each element comes back as an IDispatch-backed object that
        /// the caller must cast.
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// DispId -4 marks the COM new-enum member. The custom marshaler wraps the IEnumVARIANT the
        /// object returns in a managed IEnumerator, and that wrapper is what makes foreach work on
        /// the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Besides its name and parent links, this interface offers several header strings plus two
    /// ways to reach its record objects: by Type or by Index.
    /// </summary>
    [ComImport, Guid("FFE0C5F7-DDDE-11D3-A795-00A0C96E4F98"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IZDG_CompKind : IZDG_BaseRsc
    {
        [DispId(0x60010000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60010001)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010002)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010002)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020000)]
        string netHeader { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        string busHeader { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020002)]
        string defaultSymbRefHeader { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020003)]
        string defaultBlockRefHeader { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// The header string here is chosen by two inputs: an int Type and a bool fBlock, which is
        /// marshaled as a VARIANT_BOOL.
        /// </summary>
        [IndexerName("refHeader")]
        [DispId(0x60020004)]
        string this[[In] int Type, [In] bool fBlock] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// This is a parameterized getter declared as a method because the type's one indexer is
        /// already taken by refHeader. It returns the record for the given Type as a typed
        /// interface, so no cast is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x60020005)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_CompKindRec get_CompKindRec([In] int Type);

        /// <summary>
        /// Unlike the IDispatch-typed Application and Parent, this property returns the typed
        /// collection interface directly.
        /// </summary>
        [DispId(0x60020006)]
        IZDG_CompKindRecs CompKindRecs { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020006)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// This getter takes an Index rather than a Type. CompKindCount is the other count-like
        /// member on this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x60020007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_CompKindRec get_CompKindRecAt([In] int Index);

        [DispId(0x60020008)]
        int CompKindCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020008)] get; }
    }

    /// <summary>
    /// This is the only interface here with no base interface. It carries three read-only values,
    /// one of which is a refHeader string that shares its name with IZDG_CompKind's indexer.
    /// </summary>
    [ComImport, Guid("FFE0C5F5-DDDE-11D3-A795-00A0C96E4F98"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_CompKindRec
    {
        [DispId(0x60010000)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010000)] get; }

        [DispId(0x60010001)]
        string comment { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60010002)]
        string refHeader { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010002)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// This collection has the same shape as IZDG_CommandBars, with the same DispIds and the same
    /// vtable order, but it derives from IZDG_EnumObj.
    /// </summary>
    [ComImport, Guid("FFE0C5F6-DDDE-11D3-A795-00A0C96E4F98"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_CompKindRecs : IZDG_EnumObj
    {
        [DispId(0x60010000)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010000)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010001)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60010002)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60010002)] get; }

        /// <summary>
        /// As in IZDG_CommandBars, elements arrive as object. A caller expecting records would cast
        /// each one to IZDG_CompKindRec before use.
        /// </summary>
        [DispId(0)]
        object this[[In] int ulID] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// The same enumerator marshaling as in IZDG_CommandBars applies here, so foreach over a
        /// CompKindRecs instance yields object items.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }
}
