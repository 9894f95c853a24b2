/*
 * Declares the COM add-in manager interface. Managed code gets the add-in count, the whole add-in
 * collection, a single add-in by name or by index, and whether an add-in ID is registered. Each
 * single lookup returns an IZDG_AddinObject, whose own members reach that add-in's commands. All
 * members are read-only, so nothing here installs or removes an add-in.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("ED967212-96CE-44AC-AD92-1A89567CD08A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
    public interface IZDG_AddinMgr {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        object Application {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        object Parent {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int AddinCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            get;
        }
        
        /// <summary>
        /// Addins is typed as IZDG_AddinObjects and marshaled as that interface pointer, unlike
        /// Application and Parent, which come back as plain IDispatch.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        IZDG_AddinObjects Addins {
            [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// IndexerName gives this name-keyed indexer the member name Addin, while C# callers write
        /// manager[name]. The name goes to the COM object as an input-only BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Addin")]
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        IZDG_AddinObject this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name] {
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The get_ prefix together with SpecialName marks the getter of an indexed property that
        /// C# cannot declare by name. C# calls it as an ordinary method, for example
        /// manager.get_AddinByIndex(2).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        IZDG_AddinObject get_AddinByIndex([System.Runtime.InteropServices.In()] int Index);
        
        /// <summary>
        /// Uses the same parameterized-getter pattern as get_AddinByIndex, but is keyed by an
        /// add-in ID rather than a position, and returns the COM side's boolean answer.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        bool get_IsRegistered([System.Runtime.InteropServices.In()] int addinID);
    }
}
