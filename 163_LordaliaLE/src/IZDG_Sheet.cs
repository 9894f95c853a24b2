/*
 * Declares the managed view of a COM dual interface for a sheet. It covers the sheet's region and
 * its colour and draw flag, its editing state, and its named properties and property viewers. It
 * also covers its polylines, polygons, texts, circles and frames, each readable as an enumeration,
 * a count or one item by integer id, plus its grid and zone. Every member is marked InternalCall,
 * so the runtime forwards each call to the COM object's vtable, and declaration order fixes which
 * slot a call reaches. Because no member sets PreserveSig, a failing HRESULT from the server is
 * raised as an exception instead of being returned.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE {
    /// <summary>
    /// Lordalia.LE.IZDG_Sheet (4dd6301c-7715-4699-b81d-c236fb7df279)
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x1040)]
    [global::System.Runtime.InteropServices.GuidAttribute("4DD6301C-7715-4699-B81D-C236FB7DF279")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface IZDG_Sheet : IZDG_Object {
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.ObjectId
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        IZDG_ObjectId ObjectId {
            // The DispId on the accessor repeats the one on the property, and late-bound callers
            // reach the getter through IDispatch by this number, so the two must change together.
            // For a ComImport interface the runtime assigns vtable slots from this interface's own
            // declaration order only, so inserting or reordering members here shifts every later
            // slot.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.objectType
        /// </summary>
        [global::System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        ZDG_OBJECT_TYPE objectType {
            // ComAliasName only records the type-library name of the enum. The value is marshalled
            // as its underlying integer, so a number the server returns that has no named
            // ZDG_OBJECT_TYPE member still arrives unchanged and will fall through any switch over
            // the named members.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Owner
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        IZDG_Object Owner {
            // Owner is typed as the general object interface. Treating it as a more specific
            // interface means casting the wrapper, which issues a QueryInterface and throws
            // InvalidCastException when the owner does not support that interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Region
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Region(out int left, out int top, out int right, out int bottom);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.RegionColor
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        int RegionColor {
            // Unlike Region, which hands back its four edges through out parameters in one call,
            // the region colour is a single int read by its own call. It comes back exactly as the
            // server packs it, with no conversion on the managed side.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.RegionDrawFlag
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        bool RegionDrawFlag {
            // A bool on a COM interface member is marshalled by default as a VARIANT_BOOL, where
            // zero is false and any nonzero value is read as true.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.IsEditing
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        bool IsEditing {
            // IsEditing has only a getter, so this interface can report the editing state but not
            // change it. The value is read at the moment of the call, so a later read can differ.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809347)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Properties
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        IZDG_EnumObjects Properties {
            // Properties returns the whole set as an enumeration object. The Property indexer
            // fetches one property object by name, and get_PropertyValue skips the object and
            // returns that property's value directly as a string.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809348)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Property
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("Property")]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        IZDG_Property this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name] {
            // IndexerName compiles this indexer's accessor as get_Property, which lets
            // sheet["name"] reach the server's Property member. C# allows only one indexer per
            // type, so the sheet's other parameterised getters are declared below as explicit get_
            // methods marked SpecialName.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809349)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.PropertyValue
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        string get_PropertyValue([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.PropertyViewers
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        IZDG_EnumObjects PropertyViewers {
            // One viewer can also be fetched without walking this enumeration, either by integer
            // Id through get_PropertyViewer or by name through get_PropertyViewerByName. Both are
            // plain methods because the single indexer slot is taken by Property.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809351)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.PropertyViewer
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_PropertyViewer get_PropertyViewer([global::System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.PropertyViewerByName
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_PropertyViewer get_PropertyViewerByName([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Polyline
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_Polyline get_Polyline([global::System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Polylines
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        IZDG_EnumObjects Polylines {
            // Polylines, polygons, texts, circles and frames each follow the same pattern: a get_
            // method taking an integer Id, an enumeration property and a count property. Each of
            // these is its own call to the server, so the enumeration and the count are read at
            // different moments.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809355)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.PolylineCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        int PolylineCount {
            // Nothing in this interface ties the Id accepted by get_Polyline to the range 0 to
            // PolylineCount minus 1. Looping over that range and calling get_Polyline assumes a
            // numbering the shown code does not establish; walking Polylines does not.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809356)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Polygon
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_Polygon get_Polygon([global::System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Polygons
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        IZDG_EnumObjects Polygons {
            // Each read of Polygons yields a new wrapper that holds a COM reference until it is
            // collected or released with Marshal.ReleaseComObject, so fetching it repeatedly
            // inside a loop keeps many references alive.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809358)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.PolygonCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        int PolygonCount {
            // The count is returned as a plain int by a separate call, so it need not match the
            // number of items found by walking Polygons if the sheet changes between the two
            // reads.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809359)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Text
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_Text get_Text([global::System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Texts
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        IZDG_EnumObjects Texts {
            // Texts returns the enumeration object itself, while get_Text(Id) returns one text
            // object typed as IZDG_Text. Items taken from the enumeration therefore reach the
            // caller typed by whatever IZDG_EnumObjects exposes, and may need a cast.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809361)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.TextCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        int TextCount {
            // TextCount is read-only here; the count comes from the server on each read and is not
            // cached by the wrapper.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809362)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Circle
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_Circle get_Circle([global::System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Circles
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809364)]
        IZDG_EnumObjects Circles {
            // As with the other drawing kinds, the circle enumeration and a single circle by Id
            // are separate routes to the same data on the server. get_Circle(Id) is the direct
            // route when the Id is already known.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809364)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.CircleCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809365)]
        int CircleCount {
            // The count comes back as an int from its own server call, so it reflects the sheet at
            // that moment only.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809365)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Frame
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809366)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        IZDG_Frame get_Frame([global::System.Runtime.InteropServices.InAttribute()] int Id);
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Frames
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809367)]
        IZDG_EnumObjects Frames {
            // Frames follows the same enumeration, count and by-Id pattern as the other drawing
            // kinds. get_Frame returns the item typed as IZDG_Frame.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809367)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.FrameCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809368)]
        int FrameCount {
            // This is the last count in the sheet's repeated drawing-kind pattern. Any new kind
            // added to this interface must be placed to match the server's member order, not
            // merely appended after this property.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809368)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Grid
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809369)]
        IZDG_Grid Grid {
            // Grid is a single object rather than a collection, so there is no count or by-Id
            // getter for it. Each read returns a wrapped interface pointer.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809369)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_Sheet.Zone
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809370)]
        IZDG_Zone Zone {
            // Zone is the last member, so a member the server defines after it can be added below
            // without moving any existing vtable slot.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809370)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
