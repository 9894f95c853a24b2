/*
 * Declares the managed view of a COM dual interface for a library object, so .NET code can call a
 * native implementation either through its vtable or through IDispatch using the DispId on each
 * member. Most members come in name-keyed sets for part properties, pin properties, parts,
 * components and symbols, with a count, an existence test, a lookup, a collection accessor and add
 * and remove calls. Import, export, resource accessors, undo control and open, save and close
 * follow. Strings cross as BSTRs, object returns as IDispatch pointers and optional options as
 * VARIANTs. No state or logic lives here; the runtime builds a proxy from these declarations.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
#pragma warning disable 1591

    /// <summary>
    /// ComImport with a fixed Guid means a COM object obtained elsewhere is cast to this interface,
    /// which queries for that Guid. Declaration order sets each member's vtable slot, so inserting,
    /// removing or reordering members shifts every later slot and makes vtable calls reach the
    /// wrong native function.
    /// </summary>
    [ComImport]
    [Guid("D7A5B435-97E8-4950-8935-4C6F58B4C0A4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LcdbLibrary2 : IZDG_LcdbLibrary
    {
        /// <summary>
        /// Each DispId must match the type library, or late-bound IDispatch calls will reach a
        /// different member than the one named here.
        /// </summary>
        [DispId(0x60020000)]
        int objectType { [DispId(0x60020000)] get; }

        /// <summary>
        /// Owner, Application and Parent come back as bare IDispatch pointers wrapped in object, so
        /// callers must cast them or use dynamic to reach their members.
        /// </summary>
        [DispId(0x60020001)]
        object Owner { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x60020001)] get; }

        [DispId(0x60030000)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0x60030000)] get; }

        [DispId(0x60030001)]
        object Parent { [DispId(0x60030001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60030002)]
        string Name { [DispId(0x60030002)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030003)]
        string Path { [DispId(0x60030003)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030004)]
        bool IsEditable { [DispId(0x60030004)] get; }

        [DispId(0x60030005)]
        int PartPropertyCount { [DispId(0x60030005)] get; }

        /// <summary>
        /// IndexerName exposes this indexer to reflection and other languages as
        /// IsPartPropertyExist, while C# callers write lib[name]. The other existence tests are
        /// get_ methods because C# can declare parameterized properties only as indexers.
        /// </summary>
        [IndexerName("IsPartPropertyExist")]
        [DispId(0x60030006)]
        bool this[[MarshalAs(UnmanagedType.BStr), In] string bstrPropName]
        {
            [DispId(0x60030006)]
            get;
        }

        /// <summary>
        /// The index base and bounds are not stated here; PartPropertyCount is the count to loop
        /// against when reading properties by position.
        /// </summary>
        [DispId(0x60030007)]
        IZDG_LcdbProperty get_PartPropertyByIndex([In] int Index);

        [DispId(0x60030008)]
        IZDG_LcdbProperties PartProperties { [DispId(0x60030008)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Add, remove and get_PartProperty are all keyed by the same BSTR property name as the
        /// indexer above.
        /// </summary>
        [DispId(0x60030009)]
        IZDG_LcdbProperty AddPartProperty([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x6003000A)]
        void RemovePartProperty([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x6003000B)]
        IZDG_LcdbProperty get_PartProperty([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x6003000C)]
        int PinPropertyCount { [DispId(0x6003000C)] get; }

        [DispId(0x6003000D)]
        bool get_IsPinPropertyExist([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x6003000E)]
        IZDG_LcdbProperty get_PinPropertyByIndex([In] int Index);

        [DispId(0x6003000F)]
        IZDG_LcdbProperties PinProperties { [DispId(0x6003000F)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x60030010)]
        IZDG_LcdbProperty AddPinProperty([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x60030011)]
        void RemovePinProperty([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x60030012)]
        IZDG_LcdbProperty get_PinProperty([In, MarshalAs(UnmanagedType.BStr)] string bstrPropName);

        [DispId(0x60030013)]
        int PartCount { [DispId(0x60030013)] get; }

        [DispId(0x60030014)]
        bool get_IsPartExist([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName);

        [DispId(0x60030015)]
        IZDG_LcdbPart get_Part([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName);

        [DispId(0x60030016)]
        IZDG_LcdbParts Parts { [DispId(0x60030016)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x60030017)]
        IZDG_LcdbPart AddPart([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName);

        [DispId(0x60030018)]
        void RemovePart([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName);

        /// <summary>
        /// Takes three BSTRs in the order part, component, symbol; swapping bstrCompName and
        /// bstrSymbName still compiles because all three are strings.
        /// </summary>
        [DispId(0x60030019)]
        IZDG_LcdbPart AddPartFromSymbol([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName, [MarshalAs(UnmanagedType.BStr), In] string bstrCompName, [MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);

        [DispId(0x6003001A)]
        int ComponentCount { [DispId(0x6003001A)] get; }

        [DispId(0x6003001B)]
        bool get_IsComponentExist([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName);

        [DispId(0x6003001C)]
        IZDG_LcdbComponent get_Component([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName);

        [DispId(0x6003001D)]
        IZDG_LcdbComponents Components { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6003001D)] get; }

        [DispId(0x6003001E)]
        IZDG_LcdbComponent AddComponent([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName);

        [DispId(0x6003001F)]
        void RemoveComponent([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName);

        [DispId(0x60030020)]
        IZDG_LcdbComponent AddComponentFromSymbol([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName, [In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        /// <summary>
        /// Both imports take a source as IDispatch, separate conversion tables for part and pin
        /// properties, and an integer flag. Import also takes a source symbol directory, while
        /// ImportExtLib returns symbol names through an out IZDG_LcdbStrings.
        /// </summary>
        [DispId(0x60030021)]
        void Import([MarshalAs(UnmanagedType.IDispatch), In] object pDisp, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPrtPropConvTable, [In, MarshalAs(UnmanagedType.Interface)] IZDG_LcdbPropConvTable pPinPropConvTable, [In] int lFlag, [MarshalAs(UnmanagedType.BStr), In] string bstrSrcSymbolDirectory);

        [DispId(0x60030022)]
        void ImportExtLib([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In, MarshalAs(UnmanagedType.Interface)] IZDG_LcdbPropConvTable pPrtPropConvTable, [In, MarshalAs(UnmanagedType.Interface)] IZDG_LcdbPropConvTable pPinPropConvTable, [In] int lFlag, [MarshalAs(UnmanagedType.Interface), Out] out IZDG_LcdbStrings ppSymbolNames);

        [DispId(0x60030023)]
        IZDG_LcdbPropConvTable GetLcdbPropConvTable();

        [DispId(0x60030024)]
        int SymbolCount { [DispId(0x60030024)] get; }

        [DispId(0x60030025)]
        bool get_IsSymbolExist([In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        [DispId(0x60030026)]
        IZDG_LcdbStrings SymbolNames { [DispId(0x60030026)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x60030027)]
        IZDG_LcdbSymbol get_Symbol([In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        [DispId(0x60030028)]
        IZDG_LcdbSymbol CreateSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);

        /// <summary>
        /// Unlike CreateSymbol, which takes only a name, ImportSymbol reads from a path and takes a
        /// typed flag enum instead of a raw int.
        /// </summary>
        [DispId(0x60030029)]
        IZDG_LcdbSymbol ImportSymbol([In, MarshalAs(UnmanagedType.BStr)] string bstrSymbPath, [In] _ZDG_LCDB_SYMBOL_IMPORT_FLAG flag);

        [DispId(0x6003002A)]
        void RemoveSymbol([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName);

        /// <summary>
        /// opMode is a 16-bit short, so a C# int argument needs an explicit cast; the sheet object
        /// returned is a bare IDispatch.
        /// </summary>
        [DispId(0x6003002B)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetSymbolSheetObject([In] short opMode, [In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        [DispId(0x6003002C)]
        void SymbolImported([In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        /// <summary>
        /// These four calls take a component or symbol name and return the count or collection of
        /// parts or components that go with it, one pair each.
        /// </summary>
        [DispId(0x6003002D)]
        int get_RefPartCount([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName);

        [DispId(0x6003002E)]
        IZDG_LcdbParts get_RefParts([In, MarshalAs(UnmanagedType.BStr)] string bstrCompName);

        [DispId(0x6003002F)]
        int get_RefComponentCount([In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        [DispId(0x60030030)]
        IZDG_LcdbComponents get_RefComponents([In, MarshalAs(UnmanagedType.BStr)] string bstrSymbName);

        [DispId(0x60030031)]
        string SysEnv { [DispId(0x60030031)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030032)]
        string RscPath { [DispId(0x60030032)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60030033)]
        IZDG_DataRsc DataRsc { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60030033)] get; }

        [DispId(0x60030034)]
        IZDG_PropSpec propSpec { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60030034)] get; }

        [DispId(0x60030035)]
        IZDG_CompKind CompKind { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60030035)] get; }

        [DispId(0x60030036)]
        IZDG_PathRsc PathRsc { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60030036)] get; }

        [DispId(0x60030037)]
        IZDG_ExtLibRsc ExtLibRsc { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60030037)] get; }

        /// <summary>
        /// DisableUndo and EnableUndo take no arguments and return nothing, so any pairing between
        /// them is left to the caller.
        /// </summary>
        [DispId(0x60030038)]
        void DisableUndo();

        [DispId(0x60030039)]
        void EnableUndo();

        /// <summary>
        /// Open, Save and Close each take an optional VARIANT op. Because the parameter is marked
        /// Optional, C# callers may omit it and the runtime then passes Type.Missing in its place.
        /// </summary>
        [DispId(0x6003003A)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string bstrLibName, [MarshalAs(UnmanagedType.Struct), Optional, In] object op);

        [DispId(0x6003003B)]
        void Save([In, Optional, MarshalAs(UnmanagedType.Struct)] object op);

        [DispId(0x6003003C)]
        void Close([Optional, In, MarshalAs(UnmanagedType.Struct)] object op);

        /// <summary>
        /// LibraryType returns a typed enum rather than an int.
        /// </summary>
        [DispId(0x60040000)]
        _ZDG_LCDB_LIB_TYPE LibraryType { [DispId(0x60040000)] get; }

        [DispId(0x60040001)]
        int CompNamePropCount { [DispId(0x60040001)] get; }

        /// <summary>
        /// iCompNameNo selects one component-name entry. CompNamePropCount is the matching loop
        /// bound, and get_CompNameProperty returns the property object for the same number.
        /// </summary>
        [DispId(0x60040002)]
        int get_CompNamePropIndex([In] int iCompNameNo);

        [DispId(0x60040003)]
        IZDG_LcdbProperty get_CompNameProperty([In] int iCompNameNo);

        /// <summary>
        /// Each CSV import names the new item and the file path, then takes the conversion tables
        /// it needs: one for part properties, one for component pins, or two for symbols.
        /// </summary>
        [DispId(0x60040004)]
        IZDG_LcdbPart ImportPartFromCsvFile([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName, [In, MarshalAs(UnmanagedType.BStr)] string bstrCsvFilePath, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPrtPropConvTable);

        [DispId(0x60040005)]
        IZDG_LcdbComponent ImportCompFromCsvFile([MarshalAs(UnmanagedType.BStr), In] string bstrCompName, [In, MarshalAs(UnmanagedType.BStr)] string bstrCsvFilePath, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPinPropConvTable);

        [DispId(0x60040006)]
        IZDG_LcdbSymbol ImportSymbFromCsvFile([MarshalAs(UnmanagedType.BStr), In] string bstrSymbName, [MarshalAs(UnmanagedType.BStr), In] string bstrCsvFilePath, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pSmbPropConvTable, [MarshalAs(UnmanagedType.Interface), In] IZDG_LcdbPropConvTable pPinPropConvTable);

        /// <summary>
        /// Writes the named part and component to one CSV path and returns nothing. No member sets
        /// PreserveSig, so a failing HRESULT reaches the caller as a COMException instead of a
        /// return code.
        /// </summary>
        [DispId(0x60040007)]
        void ExportCsvFile([In, MarshalAs(UnmanagedType.BStr)] string bstrPartName, [MarshalAs(UnmanagedType.BStr), In] string bstrCompName, [In, MarshalAs(UnmanagedType.BStr)] string bstrCsvFilePath);

        [DispId(0x60040008)]
        string CR8RscPath { [DispId(0x60040008)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
#pragma warning restore 1591
}
