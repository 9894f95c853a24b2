/*
 * Declares the COM-imported interface for a net reference: the shared type code, owner, validity,
 * ID string and name-keyed property, plus the net's pins and pin pairs. Pins and pin pairs each
 * come through two calls. One returns the whole set as a VARIANT and the other returns its size as
 * an int, so a caller can size a loop or skip an empty net before touching the VARIANT.
 */
namespace Lordalia.LE {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The GUID is what casts are checked against. Here TypeLibType is listed before Guid;
    /// attribute order has no effect on either.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("F4B600DC-A320-4C80-96F0-3EB8590F19AA")]
    public interface IZDG_NetRef : IZDG_ENetDBObject {
        
        /// <summary>
        /// objectType returns a ZDG_ESCH_OBJECT_TYPE value. ComAliasName records that name from the
        /// type library, so tools can show the enum under its COM name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool isValid {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string ObjectId {
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The shared name-keyed lookup again takes a BSTR name and returns a BSTR value.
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
        /// Pins is marshaled as a VARIANT (UnmanagedType.Struct) and surfaces as object. What it
        /// holds is decided on the native side, so code must check its type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        object Pins {
            [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// PinPairs uses the same VARIANT marshaling as Pins and has its own count in PinPairCount.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        object PinPairs {
            [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// PinCount and PinPairCount carry no marshaling attributes and pass as plain 32-bit ints.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        int PinCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        int PinPairCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
    }
}
