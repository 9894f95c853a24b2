/*
 * Declares the managed view of a COM dual interface for a skew group reference. It exposes the
 * reference's type, owner, validity flag, string id and named string properties. It then exposes
 * its base pin pair, as an integer type plus one getter for each pin-pair interface, and the lists
 * and counts of its ENet and DPar pin pairs. Every member is a read-only getter that the runtime
 * forwards to the COM object. Because PreserveSig is not set, a failing HRESULT is raised as an
 * exception.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE {
    /// <summary>
    /// Lordalia.LE.IZDG_SkewGroupRef (0ef09366-c93f-4f16-a161-304b3f6bb5a2)
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x1040)]
    [global::System.Runtime.InteropServices.GuidAttribute("0EF09366-C93F-4F16-A161-304B3F6BB5A2")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface IZDG_SkewGroupRef : IZDG_ENetDBObject {
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.objectType
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [global::System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType {
            // This objectType uses ZDG_ESCH_OBJECT_TYPE rather than the ZDG_OBJECT_TYPE used by
            // the sheet interface. It is still marshalled as the enum's underlying integer, so
            // unnamed values pass through unchanged.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.Owner
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject Owner {
            // The owner is typed as IZDG_ESchObject. Moving to any other interface on it needs a
            // cast, which performs a QueryInterface and throws InvalidCastException when that
            // interface is not supported.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.isValid
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool isValid {
            // isValid is read from the server on each access, and the bool is marshalled by
            // default as a VARIANT_BOOL, with zero meaning false.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.ObjectId
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string ObjectId {
            // This ObjectId is a BSTR string, whereas the sheet interface returns its ObjectId as
            // an interface object, so the two cannot be compared directly.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// IndexerName compiles this indexer's accessor as get_Property, so ref["name"] calls the
        /// server's Property member. Unlike the sheet's indexer, it returns the property's value as
        /// a string rather than a property object.
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("Property")]
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        string this[[global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string property] {
            // The property name goes to the server as a BSTR, and the BSTR returned is converted
            // to a managed string and freed by the marshaller.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.BasePinPairType
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        int BasePinPairType {
            // The pin-pair type is a raw int. Nothing in this interface maps its values to
            // whichever of BaseENetPinPair or BaseDParPinPair is populated, so callers cannot
            // derive that mapping from the shown code.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874880)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.BaseENetPinPair
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        IZDG_ENetPinPairRef BaseENetPinPair {
            // The base pin pair is returned through the ENet pin-pair reference interface, and the
            // returned pointer is wrapped in a runtime callable wrapper.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874881)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.BaseDParPinPair
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        IZDG_DiffPairPinPairRef BaseDParPinPair {
            // The same base pin pair is offered through the differential-pair reference interface.
            // Only this getter and the previous one differ in return type.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874882)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.ENetPinPairs
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        object ENetPinPairs {
            // ENetPinPairs is returned as a VARIANT, marked by MarshalAs Struct, and arrives as a
            // plain object whose runtime type depends on what the server stores in it. Check that
            // type before casting it.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874883)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.DParPinPairs
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874884)]
        object DParPinPairs {
            // DParPinPairs is likewise a VARIANT turned into an object, separate from
            // DParPinPairCount below. The list and its count are read by two independent calls.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874884)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.ENetPinPairCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874885)]
        int ENetPinPairCount {
            // The ENet pin-pair count is a plain int from its own call. Nothing here guarantees it
            // equals the length of whatever ENetPinPairs returns.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874885)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SkewGroupRef.DParPinPairCount
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610874886)]
        int DParPinPairCount {
            // The DPar count is the last vtable slot in this interface, so new server members that
            // come after it can be appended below it safely.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610874886)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
