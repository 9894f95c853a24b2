/*
 * Declares a COM-imported view of a pin reference object; the runtime turns each member call into
 * a call on the native object, through its vtable or, when late bound, through the dispatch IDs
 * listed. It first exposes the type code, owner, validity flag, ID string and name-keyed property
 * text that IZDG_NetClassRef, IZDG_NetGroupRef and IZDG_NetRef also declare. It then adds pin
 * data: pin IDs as a string enumeration, a reference text, a pin number and a clearance class name
 * that can also be written. No state is kept on the managed side, so every read goes to the native
 * object.
 */
namespace Lordalia.LE {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The GUID is the interface ID used when a COM object is cast to this type. TypeLibType 4160
    /// is FDispatchable (4096) plus FDual (64), so the interface can be called through its vtable
    /// or through IDispatch. Declaration order sets each member's vtable slot, so inserting or
    /// reordering members would shift every later slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("3921521F-7A62-4725-A8DF-7E7D5A3B2CF3")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IZDG_NCPinRef : IZDG_ENetDBObject {
        
        /// <summary>
        /// Dispatch IDs here fall in three blocks: 1610743808 (0x60020000), 1610809344 (0x60030000)
        /// and 1610874880 (0x60040000) upward. Each accessor repeats its property's ID, and
        /// late-bound callers depend on these exact values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }
        
        /// <summary>
        /// Owner comes back as a COM interface pointer, wrapped by the runtime and typed as
        /// IZDG_ESchObject.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// isValid has no MarshalAs, so the bool crosses in the default COM interop form, a
        /// VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool isValid {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// ObjectId is a BSTR converted to a managed string, unlike IZDG_Object.ObjectId, which
        /// returns an IZDG_ObjectId holding five ints.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string ObjectId {
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// IndexerName gives this indexer the metadata name Property, so C# reads it as
        /// pinRef[name] while other languages see a Property(name) accessor. The name goes in as a
        /// BSTR and the value comes back as one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("Property")]
        string this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string propertyName] {
            [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// PinIds returns an enumeration object, not an array, so callers walk the IDs through
        /// IZDG_ESchEnumStrings.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        IZDG_ESchEnumStrings PinIds {
            [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        string Reference {
            [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        string PinNo {
            [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// ClearanceClassName is the only writable member of this interface. The setter passes the
        /// new name in as a BSTR, and getter and setter share one dispatch ID, as a COM get/put
        /// property pair does.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        string ClearanceClassName {
            [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }
    }
}
