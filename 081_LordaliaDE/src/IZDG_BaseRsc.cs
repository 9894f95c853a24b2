/*
 * Declares a minimal COM resource interface with three read-only members: a name string and the
 * application and parent objects, both returned as IDispatch pointers that callers cast before
 * using typed members.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// A cast from a COM object to this type queries for the GUID above, so changing it makes such
    /// casts throw InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("FFE0C5F1-DDDE-11D3-A795-00A0C96E4F98")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
    public interface IZDG_BaseRsc {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Application and Parent must stay after Name, because their vtable slots follow it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        object Application {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        object Parent {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }
}
