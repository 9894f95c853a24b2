/*
 * Declares the COM interface for one add-in. It exposes the add-in's names, path, description,
 * _ZDG_ADDIN_TYPE, install state and its commands, and offers Install and Uninstall. Commands can
 * be reached three ways: as the IZDG_AddinCommandObjects collection, by name through the
 * AddinCommand indexer, or by position through get_AddinCommandByIndex. Each single lookup yields
 * an IZDG_AddinCommandObject whose Execute runs the command. Install and Uninstall return nothing,
 * so a caller sees their effect only by reading Installed again.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Member order follows the COM vtable, and the GUID is what casts query for, so neither may be
    /// changed independently of the COM definition.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("AE2F0E5B-A4D6-45DC-A8A0-F855F10F96C3")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4288)))]
    public interface IZDG_AddinObject {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string FullName {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        string Path {
            [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        string Description {
            [System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Type marshals _ZDG_ADDIN_TYPE as its underlying integer, so the enum's values must match
        /// the ones the COM object returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        _ZDG_ADDIN_TYPE Type {
            [System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        object Application {
            [System.Runtime.InteropServices.DispIdAttribute(1610743813)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        object Parent {
            [System.Runtime.InteropServices.DispIdAttribute(1610743814)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Installed is read fresh from the COM object on each access, so its value can differ
        /// before and after Install or Uninstall.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        bool Installed {
            [System.Runtime.InteropServices.DispIdAttribute(1610743815)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        int CommandCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610743816)]
            get;
        }
        
        /// <summary>
        /// AddinCommands returns the typed collection interface, whose indexer and enumerator still
        /// yield IDispatch items that must be cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        IZDG_AddinCommandObjects AddinCommands {
            [System.Runtime.InteropServices.DispIdAttribute(1610743817)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// This indexer is exposed under the member name AddinCommand, and C# callers write
        /// addin[name]. The name travels as an input-only BSTR, and the COM object decides what an
        /// unknown name yields.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("AddinCommand")]
        [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
        IZDG_AddinCommandObject this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name] {
            [System.Runtime.InteropServices.DispIdAttribute(1610743818)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The get_ prefix with SpecialName marks the getter of an indexed property, so C# calls it
        /// directly, for example addin.get_AddinCommandByIndex(0).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743819)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        IZDG_AddinCommandObject get_AddinCommandByIndex([System.Runtime.InteropServices.In()] int Index);
        
        /// <summary>
        /// If the COM object reports a failing HRESULT, the runtime raises it as an exception,
        /// because this signature does not preserve the HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743820)]
        void Install();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743821)]
        void Uninstall();
    }
}
