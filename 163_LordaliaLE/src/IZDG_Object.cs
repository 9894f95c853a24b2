/*
 * Declares a COM-imported base object interface with three read-only members: an identity object,
 * a ZDG_OBJECT_TYPE code and the owning object. Because Owner returns this same interface, a
 * caller can climb from an object to its owners one call at a time.
 */
namespace Lordalia.LE {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Unlike the reference interfaces, this one derives from no other interface. Its objectType
    /// also uses ZDG_OBJECT_TYPE rather than ZDG_ESCH_OBJECT_TYPE.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("AEBFBCCC-2D66-4497-B9B9-A65648464357")]
    public interface IZDG_Object {
        
        /// <summary>
        /// ObjectId here is an interface pointer to IZDG_ObjectId, not a string as on the reference
        /// interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        IZDG_ObjectId ObjectId {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
		[System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
        ZDG_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_OBJECT_TYPE")]
            get;
        }
        
        /// <summary>
        /// Owner is returned as an interface pointer of the same type, which allows repeated owner
        /// lookups.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        IZDG_Object Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
