/*
 * Declares the COM dual interface for a single add-in command. Through it, managed code reads the
 * command's name, description, integer ID and integer status, and calls Execute to run it. Every
 * call goes straight to the COM object behind the reference, and this interface keeps no state of
 * its own.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The TypeLibType value 4288 combines the Dispatchable, NonExtensible and Dual flags. Casting
    /// a COM object to this type queries for the GUID above, and the cast throws
    /// InvalidCastException if the object does not support it.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6401F76A-999D-4A09-8754-B67B409EDDCB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
    public interface IZDG_AddinCommandObject {
        
        /// <summary>
        /// Early-bound calls use vtable slots in declaration order and late-bound calls use the
        /// DispIds, so members must not be reordered, and each getter must keep its property's
        /// DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string Description {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int CommandID {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        int Status {
            [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        void Execute();
    }
}
