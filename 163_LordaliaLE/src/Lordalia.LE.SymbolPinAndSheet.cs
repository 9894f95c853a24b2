/*
 * Declares two COM interop interfaces that .NET code uses to read a symbol pin and a symbol sheet
 * held by an unmanaged COM object. The two meet at the sheet's get_Pin method and Pins property,
 * which hand out IZDG_SymbolPin wrappers. Neither interface has a body of its own. Every member is
 * an InternalCall stub that the runtime forwards to the COM object, picking the vtable slot by
 * declaration order and the dispatch id for late-bound calls. No property has a setter, so state
 * stays in the COM object and each read is a new call across the boundary. Strings cross as BSTRs
 * and objects as wrapped interface pointers.
 */
namespace Lordalia.LE {
    
    
    /// <summary>
    ///TypeLibrary:IZDG_SymbolPin の COM クラス インターフェイスです。
    ///</summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("9ADB02EE-6962-4646-A6D8-63FBC6573031")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IZDG_SymbolPin : Lordalia.LE.IZDG_Figure {
        
        /// <summary>
        /// Because the interface is ComImport, the declaration order of its members fixes the
        /// vtable slot each call uses. Inserting, removing or reordering a member shifts every
        /// later call onto the wrong native function, and no compile error warns of it. ObjectId,
        /// objectType and Owner carry the same dispatch ids here as on IZDG_SymbolSheet.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_ObjectId ObjectId {
            // The accessor has no body; the runtime supplies the call through the COM wrapper. No
            // member here uses PreserveSig, so a failing HRESULT from the object is raised as a
            // .NET exception instead of being returned.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The value crosses as the enum's underlying integer. ComAliasName only records the
        /// COM-side alias name and does not change marshaling, so a number the enum does not name
        /// still arrives as a cast value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
        Lordalia.LE.ZDG_OBJECT_TYPE objectType {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
            get;
        }
        
        /// <summary>
        /// The interface pointer the object returns is wrapped in a runtime callable wrapper typed
        /// as IZDG_Object. A null pointer arrives as null, so code that walks up through owners
        /// must check each step.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Object Owner {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// No MarshalAs is given, so the bool takes the default COM interface marshaling as a
        /// VARIANT_BOOL. Giving it a different MarshalAs would make the wrapper read the returned
        /// value with the wrong size and meaning.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool DrawFlag {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            get;
        }
        
        /// <summary>
        /// All four edges come back through out parameters in a single call. The parameter order
        /// left, top, right, bottom must match the native method's order, or the values land in the
        /// wrong variables with no error.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Boundary(
                        out int left, 
                        out int top, 
                        out int right, 
                        out int bottom);
        
        /// <summary>
        /// A C# type's indexers must all share one name, so this one holds the name Contains and
        /// the other parameterized getters below are declared as get_ methods. In C#, pin[figure]
        /// passes the figure's interface pointer in and returns a bool; other .NET languages see a
        /// parameterized property named Contains.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Contains")]
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        bool this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Lordalia.LE.IZDG_Figure pFigure] {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            get;
        }
        
        /// <summary>
        /// This is a read-only int. With no setter declared, code that tries to assign it through
        /// this interface will not compile.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        int Id {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
            get;
        }
        
        /// <summary>
        /// SpecialName marks this as the getter of a parameterized property named IncludesId, which
        /// C# cannot declare beside the Contains indexer. C# callers invoke it as
        /// get_IncludesId(id), and the In attribute marks the int as passed only into the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        bool get_IncludesId([System.Runtime.InteropServices.InAttribute()] int Id);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        int BitWidth {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
            get;
        }
        
        /// <summary>
        /// Both coordinates come back from one call. PositionX and PositionY further down are
        /// separate read-only getters, so reading them both costs two calls against this one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        void Position(
                        out int x, 
                        out int y);
        
        /// <summary>
        /// The result is an IZDG_EnumObjects wrapper, not a typed .NET collection, so walking it
        /// goes through that interface's own members rather than foreach over a List.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Properties {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The name is turned into a BSTR for the call and freed after it. The returned
        /// IZDG_Property is a wrapped interface pointer and is null if the object returns none.
        /// IZDG_SymbolSheet exposes a Property lookup with the same parameter and return types as
        /// its indexer, but here Contains already holds the indexer, so this is a method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Property get_Property([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// This returns a string rather than an IZDG_Property. The marshaler copies the returned
        /// BSTR into a new managed string and frees the BSTR; a null BSTR arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874886)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_PropertyValue([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// The enumeration pairs with get_PropertyViewer and get_PropertyViewerByName, which each
        /// return a single IZDG_PropertyViewer, one by int key and one by name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874887)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects PropertyViewers {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874887)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The int key is passed by value. An unknown key may produce a null result or a failing
        /// HRESULT raised as an exception; which one is up to the COM object, so callers should
        /// handle both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874888)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_PropertyViewer get_PropertyViewer([System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// This is the by-name form of the lookup above. The name crosses as a BSTR, so a null
        /// managed string is sent as a null BSTR rather than rejected on the .NET side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874889)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_PropertyViewer get_PropertyViewerByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// Each read makes a new call and allocates a new managed string from the BSTR the object
        /// returns. Callers reading it repeatedly in a loop pay that cost every time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874890)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string IdString {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874890)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This has the same marshaling as IdString: a read-only BSTR that is copied and freed on
        /// every read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874891)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string HierarchyIdString {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874891)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// This takes a property name and returns a VARIANT_BOOL-marshaled bool. IZDG_SymbolSheet
        /// declares a member with the same name and signature but a different dispatch id, so
        /// late-bound callers must look it up separately on each interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874892)]
        bool get_IsLockedProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// This member and CheckBanCodeEx below share one signature: two input BSTR strings, an out
        /// BSTR illegal that the callee fills, and a bool result. This one is the SpecialName
        /// getter of a parameterized property and the other is a plain method with its own dispatch
        /// id, so they are separate members of the COM object even though their shapes match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874893)]
        bool get_CheckBanCode([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Value, 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    out string illegal);
        
        /// <summary>
        /// This is a separate call from Position and PositionY; reading both axes this way makes
        /// two calls into the object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874894)]
        int PositionX {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874894)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874895)]
        int PositionY {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874895)]
            get;
        }
        
        /// <summary>
        /// The enum arrives as its underlying integer, and ComAliasName only records the COM-side
        /// name. A value outside the enum's named members is not rejected here.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874896)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_LEADLINE_DIRECTION")]
        Lordalia.LE.ZDG_LEADLINE_DIRECTION LeadLineDirection {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874896)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_LEADLINE_DIRECTION")]
            get;
        }
        
        /// <summary>
        /// The illegal string comes back as a managed copy of the BSTR the callee sets, or null if
        /// the callee leaves it null. Attribute order on this declaration differs from the getters
        /// above, but attribute order does not change the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874897)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CheckBanCodeEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Value, 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    out string illegal);
    }
    
    /// <summary>
    ///TypeLibrary:IZDG_SymbolSheet の COM クラス インターフェイスです。
    ///</summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("516BE4D3-6122-4012-A809-B978CA28962C")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IZDG_SymbolSheet : Lordalia.LE.IZDG_Sheet {
        
        /// <summary>
        /// ObjectId, objectType and Owner use the same dispatch ids as on IZDG_SymbolPin. As with
        /// that interface, the declaration order of every member here fixes its vtable slot, so no
        /// member may be moved or inserted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_ObjectId ObjectId {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
        Lordalia.LE.ZDG_OBJECT_TYPE objectType {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Object Owner {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// All four edges come back in one call through out parameters in left, top, right, bottom
        /// order. RegionLeft through RegionBottom at the end return them one per call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        void Region(
                        out int left, 
                        out int top, 
                        out int right, 
                        out int bottom);
        
        /// <summary>
        /// The int is passed through unchanged. No conversion to a .NET color type happens here, so
        /// callers must decode it themselves in whatever form the COM object uses.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        int RegionColor {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            get;
        }
        
        /// <summary>
        /// This uses the default VARIANT_BOOL marshaling, the same as DrawFlag on the pin
        /// interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        bool RegionDrawFlag {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            get;
        }
        
        /// <summary>
        /// Nothing caches this value. Each read is a call into the COM object and reflects the
        /// object's state at that moment.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        bool IsEditing {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
            get;
        }
        
        /// <summary>
        /// Like the pin's Properties, this comes back as an IZDG_EnumObjects wrapper rather than a
        /// typed collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Properties {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This indexer takes the name Property, so in C# sheet["name"] returns an IZDG_Property
        /// and other .NET languages see a property named Property. Because a C# type's indexers
        /// must share one name, the other parameterized getters on this interface, such as
        /// get_PropertyValue, get_Polyline and get_Pin, are SpecialName methods.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Property")]
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Property this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name] {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This has the same marshaling as the pin's get_PropertyValue: the name goes in as a BSTR
        /// and the result is a managed copy, null if the object returns a null BSTR. The dispatch
        /// id differs from the pin's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_PropertyValue([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// This pairs with get_PropertyViewer and get_PropertyViewerByName below, which return one
        /// viewer by int key or by name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects PropertyViewers {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_PropertyViewer get_PropertyViewer([System.Runtime.InteropServices.InAttribute()] int Id);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_PropertyViewer get_PropertyViewerByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// For each figure kind the sheet offers a getter by int id, an IZDG_EnumObjects
        /// enumeration and an int count. That pattern repeats for polylines, polygons, texts,
        /// circles and frames, and pins follow it too with get_Pin, Pins and PinCount. The returned
        /// wrapper is null if the object returns a null pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Polyline get_Polyline([System.Runtime.InteropServices.InAttribute()] int Id);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Polylines {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Reading the count returns only an int and creates no enumeration wrapper, so it is the
        /// lighter call when only the number is needed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        int PolylineCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
            get;
        }
        
        /// <summary>
        /// This follows the same pattern as get_Polyline: an int id goes in and a wrapped
        /// IZDG_Polygon comes out, or null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Polygon get_Polygon([System.Runtime.InteropServices.InAttribute()] int Id);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Polygons {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This returns only an int, so it avoids creating the Polygons enumeration wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        int PolygonCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
            get;
        }
        
        /// <summary>
        /// The int id is passed In by value, and the returned IZDG_Text is wrapped like the other
        /// figure getters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Text get_Text([System.Runtime.InteropServices.InAttribute()] int Id);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Texts {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        int TextCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
            get;
        }
        
        /// <summary>
        /// This has the same shape as the other figure getters, returning a wrapped IZDG_Circle for
        /// an int id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Circle get_Circle([System.Runtime.InteropServices.InAttribute()] int Id);
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Circles {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809364)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        int CircleCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809365)]
            get;
        }
        
        /// <summary>
        /// The return type is Lordalia.DE.IZDG_Frame, from the DE namespace rather than LE. This
        /// member therefore depends on that namespace's declaration, and a change there changes
        /// what callers get back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.DE.IZDG_Frame get_Frame([System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Frames and FrameCount complete the frame triple, even though the single-frame getter
        /// returns the DE-namespace interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Frames {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809367)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        int FrameCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809368)]
            get;
        }
        
        /// <summary>
        /// Grid is also typed from the DE namespace. Unlike the figure kinds, it is a single object
        /// with no id parameter, enumeration or count.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.DE.IZDG_Grid Grid {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809369)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This returns one IZDG_Zone wrapper, not an enumeration; a null pointer from the object
        /// arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809370)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_Zone Zone {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610809370)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Both bounds go in as In ints and one int comes back. What happens for an empty range or
        /// for min greater than max is decided inside the COM object, which may return a value or
        /// fail with an HRESULT raised as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        int get_BlankPinId([System.Runtime.InteropServices.InAttribute()] int min, 
                    [System.Runtime.InteropServices.InAttribute()] int max);
        
        /// <summary>
        /// MinPinId, MaxPinId and PinCount are separate read-only calls. Feeding MinPinId and
        /// MaxPinId into get_BlankPinId takes three calls into the object in total.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        int MinPinId {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        int MaxPinId {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        int PinCount {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
            get;
        }
        
        /// <summary>
        /// This is where the two interfaces connect: the int id selects a pin, and the returned
        /// wrapper exposes the IZDG_SymbolPin members declared above. A null pointer from the
        /// object arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_SymbolPin get_Pin([System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// This enumerates the same pins that get_Pin reaches one at a time, through an
        /// IZDG_EnumObjects wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Lordalia.LE.IZDG_EnumObjects Pins {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874885)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The signature matches IZDG_SymbolPin.get_IsLockedProperty, but the dispatch id differs,
        /// so the two are separate late-bound members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874886)]
        bool get_IsLockedProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name);
        
        /// <summary>
        /// The shape is the same as the pin's get_CheckBanCode: two BSTR inputs, an out BSTR
        /// illegal filled by the callee, and a VARIANT_BOOL result. A failing HRESULT is raised as
        /// an exception rather than returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1610874887)]
        bool get_CheckBanCode([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Value, 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    out string illegal);
        
        /// <summary>
        /// This is the plain-method counterpart to get_CheckBanCode above. It has the same
        /// parameters and a different dispatch id, so it is a distinct member of the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874888)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CheckBanCodeEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Name, 
                    [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    string Value, 
                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
                    out string illegal);
        
        /// <summary>
        /// Each of RegionLeft, RegionTop, RegionRight and RegionBottom returns one edge per call.
        /// Region above fetches all four in a single call, so reading the four properties costs
        /// four calls instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874889)]
        int RegionLeft {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874889)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874890)]
        int RegionTop {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874890)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874891)]
        int RegionRight {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874891)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874892)]
        int RegionBottom {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [System.Runtime.InteropServices.DispIdAttribute(1610874892)]
            get;
        }
    }
}
