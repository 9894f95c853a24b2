/*
 * Declares managed views of three COM interfaces so .NET code can call native objects: a command
 * bar, a collection of command bars, and a component kind with its header strings and kind
 * records. Each member has a DispId, so late-bound and early-bound callers reach the same native
 * entry. Return attributes tell the marshaler how to convert results: BStr becomes string, and
 * IDispatch becomes object. The types hold no state; each call passes through the runtime callable
 * wrapper to the native object.
 */
namespace Lordalia.LE {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With ComImport, the runtime uses this Guid in QueryInterface when a COM object is cast to
    /// this interface. If it does not match the identifier the native side exposes, the cast fails.
    /// </summary>
    [Guid("00EA6A50-6FB6-11D2-8143-004005405CCA")]
    [TypeLibType((short)4288)]
    [ComImport()]
    public interface IZDG_CommandBar : IZDG_Window {
        
        [DispId(0x60020000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020002)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020002)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020003)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Visible is the only writable member in these interfaces. Its getter and setter share one
        /// DispId, as a COM property get/put pair does.
        /// </summary>
        [DispId(0x60020004)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020004)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020004)] [param: In()] set; }

        [DispId(0x60030000)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030000)] get; }
    }
    
    [Guid("13E2A430-6FB6-11D2-8143-004005405CCA")]
    [TypeLibType((short)4288)]
    [ComImport()]
    public interface IZDG_CommandBars : IZDG_EnumObj {
        
        [DispId(0x60020000)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020000)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020001)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020002)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020002)] get; }

        /// <summary>
        /// DispId 0 marks the default member, so a late-bound caller that indexes the collection
        /// directly reaches this indexer. The native object decides which int values it accepts.
        /// </summary>
        [DispId(0)]
        object this[[In()] int ulID] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// DispId -4 is the standard new-enum member. The custom marshaler wraps the returned COM
        /// enumerator as a .NET IEnumerator, which lets foreach walk the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
    
    [Guid("FFE0C5F7-DDDE-11D3-A795-00A0C96E4F98")]
    [TypeLibType((short)4288)]
    [ComImport()]
    public interface IZDG_CompKind : IZDG_BaseRsc {
        
        [DispId(0x60020000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020002)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60020002)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60030000)]
        string netHeader { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030000)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030001)]
        string busHeader { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030001)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030002)]
        string defaultSymbRefHeader { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030002)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030003)]
        string defaultBlockRefHeader { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030003)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// IndexerName makes this indexer surface as refHeader instead of the default Item. It
        /// takes a type code and a flag and returns a header string.
        /// </summary>
        [IndexerName("refHeader")]
        [DispId(0x60030004)]
        string this[[In()] int Type, [In()] bool fBlock] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030004)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// This member is a method, not an indexer, and takes a type code. The sibling
        /// get_CompKindRecAt takes a position instead. Both return the typed record interface
        /// rather than IDispatch.
        /// </summary>
        [DispId(0x60030005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_CompKindRec get_CompKindRec([In()] int Type);

        [DispId(0x60030006)]
        IZDG_CompKindRecs CompKindRecs { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030006)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x60030007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_CompKindRec get_CompKindRecAt([In()] int Index);

        [DispId(0x60030008)]
        int CompKindCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60030008)] get; }
    }
}
