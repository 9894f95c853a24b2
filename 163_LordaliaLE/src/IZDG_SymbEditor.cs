/*
 * Declares a COM dual interface for a symbol editor. It exposes its name, caption, application and
 * parent objects, a settable Visible flag, an integer type, active and open states, and an edited
 * object, plus methods to activate, open with an integer mode, close and save. The type-library
 * flags here add a non-extensible bit that the other interfaces lack, so late-bound callers cannot
 * attach members beyond those described. Every member is forwarded by the runtime to the COM
 * object, and a failing HRESULT is raised as an exception.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE {
    /// <summary>
    /// Lordalia.LE.IZDG_SymbEditor (a0d6abcf-b0f1-11d3-a787-00a0c96e4f98)
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x10C0)]
    [global::System.Runtime.InteropServices.GuidAttribute("A0D6ABCF-B0F1-11D3-A787-00A0C96E4F98")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface IZDG_SymbEditor : IZDG_Editor {
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Name
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            // Name is returned as a BSTR that the marshaller converts to a managed string and then
            // frees, so the caller owns only the managed copy.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Caption
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string Caption {
            // Caption has only a getter, so this interface cannot change the editor's caption. It
            // is read fresh from the server on every access.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Application
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        object Application {
            // Application is marshalled as IDispatch and typed as object, so its members can be
            // reached only by late binding, through dynamic or reflection, unless it is cast to a
            // known interface.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Parent
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        object Parent {
            // Parent is also a bare IDispatch object. A cast to a specific interface performs a
            // QueryInterface and throws InvalidCastException when that interface is unsupported.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743811)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Visible
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        bool Visible {
            // Visible is the only property in this interface with both a getter and a setter, and
            // both share one DispId so late binding routes reads and writes to the same member.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The setter marks its value In, so the bool is sent one way as a VARIANT_BOOL.
            // Whether the server accepted the change is known only by a failed HRESULT being
            // raised or by reading the property again.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743812)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Type
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        int Type {
            // Type is a raw int with no enum attached. Its values are defined by the server, not
            // by any type shown here.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.IsActive
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        bool IsActive {
            // IsActive is read from the server on each access, so its value after calling Activate
            // has to be read again rather than assumed.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.IsOpen
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        bool IsOpen {
            // IsOpen is read-only here and reflects the server's state at the moment of the call.
            // Open and Close below are the members that act on it.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Object
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809347)]
        object Object {
            // Object is returned as an IDispatch object with no narrower interface type. Callers
            // must cast it or use late binding, and the result holds a COM reference until it is
            // released or collected.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610809347)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Activate
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809348)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Activate();
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Open
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Open([global::System.Runtime.InteropServices.InAttribute()] int opMode);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Close
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Close();
        
        /// <summary>
        /// Lordalia.LE.IZDG_SymbEditor.Save
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
    }
}
