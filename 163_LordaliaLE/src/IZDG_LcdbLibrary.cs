/*
 * Declares the managed view of a COM object for an LCDB library, so C# code can call a native
 * implementation through the runtime's COM wrappers. Every member is an InternalCall stub that the
 * CLR forwards to the COM object, marshalling strings as BSTRs and object results as IDispatch or
 * typed interface pointers. Part properties, pin properties, parts, components and symbols each
 * get a similar set of members: a count, a test by name, a lookup, a collection, and add and
 * remove calls. Reference queries, resource getters, undo switches and Open, Save and Close
 * complete the surface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    /// <summary>
    /// ComImport with this Guid makes the CLR treat the interface as an existing COM interface:
    /// casting a COM object to it issues a QueryInterface for that Guid, so changing the Guid makes
    /// such casts fail at run time.
    /// </summary>
    [ComImport]
    [Guid("71E8E2E1-CECD-11D3-82C6-00E02932A7B8")]
    [TypeLibType((short)0x10C0)]
    public interface IZDG_LcdbLibrary : IZDG_LcdbObject
    {
        /// <summary>
        /// COM interop does not place base-interface members into a derived interface's slots, so
        /// objectType and Owner from IZDG_LcdbObject are redeclared with new to occupy the first
        /// slots. Declaration order here is the slot order the native side expects, so inserting,
        /// removing or reordering any member shifts every later call onto the wrong native method.
        /// </summary>
        [DispId(0x60010000)]
        new int objectType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010000)] [return: MarshalAs(UnmanagedType.I4)] get; }
        [DispId(0x60010001)]
        new object Owner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60010B00)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B00)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60010B01)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B01)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(0x60010B02)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B02)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010B03)]
        string Path { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B03)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010B04)]
        bool IsEditable { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B04)] get; }
        [DispId(0x60010B05)]
        int PartPropertyCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B05)] get; }
        /// <summary>
        /// The indexer is renamed IsPartPropertyExist, so C# callers write lib["name"] and get a
        /// bool existence test, not a property object; use the by-name lookup further down to fetch
        /// the property itself.
        /// </summary>
        [IndexerName("IsPartPropertyExist")]
        [DispId(0x60010B06)]
        bool this[[MarshalAs(UnmanagedType.BStr), In] string bstrPropName] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B06)] get; }
        
        /// <summary>
        /// SpecialName get_ methods are parameterized COM properties that C# cannot express as
        /// properties, so callers invoke them as ordinary methods; the Index argument is marshalled
        /// as a 32-bit integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x60010B07)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbProperty get_PartPropertyByIndex([In, MarshalAs(UnmanagedType.I4)] int Index);
        
        [DispId(0x60010B08)]
        IZDG_LcdbProperties PartProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B08)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Returns the interface pointer of the newly added part property, typed as
        /// IZDG_LcdbProperty like the lookups by index and name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B09)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbProperty AddPartProperty([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B0A)]
        void RemovePartProperty([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        /// <summary>
        /// Looks up a part property by name, alongside the lookup by index above and the
        /// PartProperties collection just before AddPartProperty.
        /// </summary>
        [DispId(0x60010B0B)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IZDG_LcdbProperty get_PartProperty([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        /// <summary>
        /// Pin properties repeat the part-property pattern with their own DispIds; unlike part
        /// properties, the existence test here is a plain method, not an indexer.
        /// </summary>
        [DispId(0x60010B0C)]
        int PinPropertyCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B0C)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x60010B0D)]
        bool get_IsPinPropertyExist([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        [DispId(0x60010B0E)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbProperty get_PinPropertyByIndex([In, MarshalAs(UnmanagedType.I4)] int Index);
        [DispId(0x60010B0F)]
        IZDG_LcdbProperties PinProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B0F)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbProperty AddPinProperty([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        [DispId(0x60010B11)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemovePinProperty([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        [DispId(0x60010B12)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbProperty get_PinProperty([MarshalAs(UnmanagedType.BStr), In] string bstrPropName);
        /// <summary>
        /// Parts are addressed by name throughout: the existence test, lookup, add and remove all
        /// take bstrPartName, and PartCount and Parts give the totals and the collection.
        /// </summary>
        [DispId(0x60010B13)]
        int PartCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B13)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x60010B14)]
        bool get_IsPartExist([MarshalAs(UnmanagedType.BStr), In] string bstrPartName);
        [DispId(0x60010B15)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbPart get_Part([MarshalAs(UnmanagedType.BStr), In] string bstrPartName);
        [DispId(0x60010B16)]
        IZDG_LcdbParts Parts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B16)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B17)]
        IZDG_LcdbPart AddPart([MarshalAs(UnmanagedType.BStr), In] string bstrPartName);
        [DispId(0x60010B18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemovePart([MarshalAs(UnmanagedType.BStr), In] string bstrPartName);
        /// <summary>
        /// Adds a part from three names passed as separate BSTRs in the order part, component,
        /// symbol; it returns the new part like AddPart does.
        /// </summary>
        [DispId(0x60010B19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbPart AddPartFromSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrPartName, [MarshalAs(UnmanagedType.BStr), In] string bstrCompName, [MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        /// <summary>
        /// Components follow the same name-keyed pattern as parts, including a variant that adds a
        /// component from a symbol name.
        /// </summary>
        [DispId(0x60010B1A)]
        int ComponentCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B1A)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x60010B1B)]
        bool get_IsComponentExist([MarshalAs(UnmanagedType.BStr), In] string bstrCompName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName]
        [DispId(0x60010B1C)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IZDG_LcdbComponent get_Component([MarshalAs(UnmanagedType.BStr), In] string bstrCompName);
        [DispId(0x60010B1D)]
        IZDG_LcdbComponents Components { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B1D)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B1E)]
        IZDG_LcdbComponent AddComponent([MarshalAs(UnmanagedType.BStr), In] string bstrCompName);
        [DispId(0x60010B1F)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveComponent([MarshalAs(UnmanagedType.BStr), In] string bstrCompName);
        [DispId(0x60010B20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbComponent AddComponentFromSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrCompName, [MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        /// <summary>
        /// Import takes its source as an IDispatch object plus separate conversion tables for part
        /// and pin properties; GetLcdbPropConvTable below returns an object of the table type these
        /// parameters take. lFlag crosses as a 32-bit integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B21)]
        void Import([MarshalAs(UnmanagedType.IDispatch), In] object pDisp, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPrtPropConvTable, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPinPropConvTable, [MarshalAs(UnmanagedType.I4), In] int lFlag, [In, MarshalAs(UnmanagedType.BStr)] string bstrSrcSymbolDirectory);
        /// <summary>
        /// Unlike Import, there is no symbol directory argument here; the callee instead fills
        /// ppSymbolNames with a strings collection that the caller receives after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B22)]
        void ImportExtLib([MarshalAs(UnmanagedType.IDispatch), In] object pDisp, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPrtPropConvTable, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPinPropConvTable, [MarshalAs(UnmanagedType.I4), In] int lFlag, [MarshalAs(UnmanagedType.Interface)] out IZDG_LcdbStrings ppSymbolNames);
        [DispId(0x60010B23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IZDG_LcdbPropConvTable GetLcdbPropConvTable();
        /// <summary>
        /// Symbols are tested, listed and fetched by name; SymbolNames gives only names, so
        /// get_Symbol is the way to reach a symbol object.
        /// </summary>
        [DispId(0x60010B24)]
        int SymbolCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B24)] get; }
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x60010B25)]
        bool get_IsSymbolExist([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        [DispId(0x60010B26)]
        IZDG_LcdbStrings SymbolNames { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B26)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60010B27)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbSymbol get_Symbol([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B28)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbSymbol CreateSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        /// <summary>
        /// The import flag is passed as the enum's underlying integer value, and the imported
        /// symbol comes back as an IZDG_LcdbSymbol.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B29)]
        IZDG_LcdbSymbol ImportSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrSymbPath, [In] _ZDG_LCDB_SYMBOL_IMPORT_FLAG flag);
        [DispId(0x60010B2A)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        /// <summary>
        /// opMode is marshalled as a 16-bit integer, so it is declared short and int values must be
        /// cast; the result is returned only as an IDispatch object.
        /// </summary>
        [DispId(0x60010B2B)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetSymbolSheetObject([In, MarshalAs(UnmanagedType.I2)] short opMode, [MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B2C)]
        void SymbolImported([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        /// <summary>
        /// Reference queries are keyed by the name of the referenced item: part counts and lists
        /// take a component name, component counts and lists take a symbol name.
        /// </summary>
        [DispId(0x60010B2D)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        int get_RefPartCount([MarshalAs(UnmanagedType.BStr), In] string bstrCompName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0x60010B2E)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbParts get_RefParts([MarshalAs(UnmanagedType.BStr), In] string bstrCompName);
        [DispId(0x60010B2F)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.I4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_RefComponentCount([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [SpecialName]
        [DispId(0x60010B30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        IZDG_LcdbComponents get_RefComponents([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);
        /// <summary>
        /// The resource getters below return typed interface pointers, except SysEnv and RscPath,
        /// which return BSTR strings.
        /// </summary>
        [DispId(0x60010B31)]
        string SysEnv { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B31)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010B32)]
        string RscPath { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B32)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010B33)]
        IZDG_DataRsc DataRsc { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B33)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60010B34)]
        IZDG_PropSpec propSpec { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B34)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60010B35)]
        IZDG_CompKind CompKind { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B35)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60010B36)]
        IZDG_PathRsc PathRsc { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B36)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x60010B37)]
        IZDG_ExtLibRsc ExtLibRsc { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60010B37)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// DisableUndo and EnableUndo take no arguments and return nothing, so success can only be
        /// seen through a COM exception on failure.
        /// </summary>
        [DispId(0x60010B38)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisableUndo();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B39)]
        void EnableUndo();
        /// <summary>
        /// The optional op parameters of Open, Save and Close are marshalled as VARIANTs; when C#
        /// callers omit them, the runtime passes Type.Missing, which reaches the COM side as a
        /// missing argument rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B3A)]
        void Open([MarshalAs(UnmanagedType.BStr), In] string bstrLibName, [MarshalAs(UnmanagedType.Struct), In, Optional] object op);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60010B3B)]
        void Save([MarshalAs(UnmanagedType.Struct), In, Optional] object op);
        [DispId(0x60010B3C)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close([MarshalAs(UnmanagedType.Struct), In, Optional] object op);
    }
}
