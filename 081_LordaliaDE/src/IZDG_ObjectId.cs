/*
 * Declares a read-only COM dual interface that exposes an object identifier as five integer
 * getters, Id0 to Id4, reached through the ObjectId property of IZDG_Object and IZDG_NetSegment.
 * Each value is a separate COM call, so reading a whole identifier costs five calls. The DispIds
 * run consecutively in declaration order, matching the vtable slots.
 */
#pragma warning disable 1591

namespace Lordalia.DE
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    [ComImport]
    [Guid("8DF7B0AB-E7AC-43CE-8F2A-A8BCD6135810")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IZDG_ObjectId
    {
        
        [DispId(1610743808)]
        int Id0 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] get; }
        
        [DispId(1610743809)]
        int Id1 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743809)] get; }
        
        [DispId(1610743810)]
        int Id2 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] get; }
        
        [DispId(1610743811)]
        int Id3 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743811)] get; }
        
        [DispId(1610743812)]
        int Id4 { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743812)] get; }
    }
}

#pragma warning restore 1591
