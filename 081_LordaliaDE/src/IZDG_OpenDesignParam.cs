/*
 * Declares a COM dual interface that carries settings for opening a design: a path, a read-only
 * flag and a destination key, each of which can be read and written. The values live in the COM
 * object, and every get or set is forwarded to it.
 */
#pragma warning disable 1591

namespace Lordalia.DE
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.CompilerServices;
    
    
    [ComImport]
    [Guid("6273DDD2-DF5A-4E74-BFC3-E28B4EA14FAA")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IZDG_OpenDesignParam
    {
        
        /// <summary>
        /// Each getter and setter pair shares one DispId, and the DispIds here advance by two per
        /// property, where the read-only interfaces advance by one.
        /// </summary>
        [DispId(1610743808)]
        string DesignPath { 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] [return: MarshalAs(UnmanagedType.BStr)] get; 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743808)] [param: MarshalAs(UnmanagedType.BStr)] [param: In()] set; 
        }
        
        [DispId(1610743810)]
        bool ReadOnly { 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] get; 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743810)] [param: In()] set; 
        }
        
        [DispId(1610743812)]
        string DestinationKey { 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743812)] [return: MarshalAs(UnmanagedType.BStr)] get; 
            [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1610743812)] [param: MarshalAs(UnmanagedType.BStr)] [param: In()] set; 
        }
    }
}

#pragma warning restore 1591
