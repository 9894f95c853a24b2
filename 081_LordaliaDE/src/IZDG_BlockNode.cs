/*
 * Declares a read-only COM interface over a block node. It covers the node's identity (ObjectId,
 * id, IdString, HierarchyIdString), its names and DesignPath, an integer Type and Kind plus a
 * typed BlockType, flags for instance, definition and internal status, its circuit, and its sheet
 * nodes. Sheet nodes are reachable as an IZDG_EnumObjects collection, or one at a time through the
 * SheetNode indexer by sheet number, with SheetNodeCount giving how many there are. Every member
 * is a getter, so the interface offers no way to change the node.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The TypeLibType value 4160 is Dispatchable plus Dual. It lacks the NonExtensible flag that
    /// the add-in interfaces carry in 4288.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2EA9B61E-6FAE-47FB-82D4-48DF020A6AD6")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IZDG_BlockNode : IZDG_Object {
        
        /// <summary>
        /// ObjectId, objectType and Owner use the DispId range starting at 1610743808, while every
        /// later member starts again at 1610809344. A ComImport interface gets no vtable slots from
        /// its base, so any base members must be redeclared first, in base order. None of these
        /// three may be moved.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        IZDG_ObjectId ObjectId {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// ComAliasName only records the type-library alias for the enum and does not change
        /// marshaling; the value crosses as an integer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_OBJECT_TYPE")]
        ZDG_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_OBJECT_TYPE")]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        IZDG_Object Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This is the first member in the 1610809344 DispId block, which holds the members this
        /// interface adds. Its slot follows directly after Owner.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        string BlockName {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string CircuitName {
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        int PathNumber {
            [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        int id {
            [System.Runtime.InteropServices.DispIdAttribute(1610809347)]
            get;
        }
        
        /// <summary>
        /// Type and Kind are plain ints with no enum here, unlike BlockType below, so their meaning
        /// is defined only by the values the COM object returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        int Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610809348)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        int Kind {
            [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        string Reference {
            [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// HasInstance, HasDefinition and IsInternal are separate COM calls, and nothing here ties
        /// their values to one another.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        bool HasInstance {
            [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        bool HasDefinition {
            [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
            get;
        }
        
        /// <summary>
        /// Circuit returns the circuit itself as an interface pointer, whereas CircuitName above
        /// gives only a string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        IZDG_Circuit Circuit {
            [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// SheetNodes returns the untyped IZDG_EnumObjects collection, while the SheetNode indexer
        /// below returns an IZDG_SheetNode directly for a single sheet.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        IZDG_EnumObjects SheetNodes {
            [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// IndexerName exposes this indexer as SheetNode, and C# writes node[shtNum]. It is keyed
        /// by sheet number rather than name, and the COM object decides the numbering base and what
        /// an out-of-range number does.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("SheetNode")]
        [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
        IZDG_SheetNode this[[System.Runtime.InteropServices.In()] int shtNum] {
            [System.Runtime.InteropServices.DispIdAttribute(1610809355)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// SheetNodeCount is read from the COM object on each call, independently of the SheetNodes
        /// collection.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        int SheetNodeCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
            get;
        }
        
        /// <summary>
        /// IdString and HierarchyIdString are both BSTR strings, distinct from the interface-typed
        /// ObjectId and the integer id above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        string IdString {
            [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        string HierarchyIdString {
            [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        bool IsInternal {
            [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        string DesignPath {
            [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// BlockType marshals the ZDG_BLOCK_TYPE enum by its integer value. As with objectType,
        /// ComAliasName is informational only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_BLOCK_TYPE")]
        ZDG_BLOCK_TYPE BlockType {
            [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_BLOCK_TYPE")]
            get;
        }
    }
}
