/*
 * Declares the base COM dual interface that gives an object its identifier, its object type and
 * its owner. Owner returns this same interface, so callers can climb from object to owner one call
 * at a time. IZDG_NetSegment declares these three members first with identical DispIds, so their
 * order here must stay as it is.
 */
#pragma warning disable 1591

namespace Lordalia.DE
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    [ComImport]
    [Guid("AEBFBCCC-2D66-4497-B9B9-A65648464357")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IZDG_Object
    {
        
        [DispId(1610743808)]
        IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        
        [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        [DispId(1610743809)]
        ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")] [DispId(1610743809)] get; }
        
        [DispId(1610743810)]
        IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}

#pragma warning restore 1591
