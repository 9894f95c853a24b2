/*
 * Declares a COM dual interface made of nine methods that each pass one bool to the server,
 * followed by a Search property that returns a VARIANT as a plain object. The methods form pairs
 * for power and ground under the prefixes Dflt, Comp, CPin and NetK, and CompPbx takes one more
 * flag. Each bool is marshalled by default as a VARIANT_BOOL. All members are forwarded by the
 * runtime to the COM object's vtable in declaration order, and a failing HRESULT is raised as an
 * exception.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE {
    /// <summary>
    /// Lordalia.LE.IZDG_SrchPwrGnd (30bd212f-0c35-4d14-b3d2-dd0216b1b5fa)
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x1040)]
    [global::System.Runtime.InteropServices.GuidAttribute("30BD212F-0C35-4D14-B3D2-DD0216B1B5FA")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface IZDG_SrchPwrGnd {
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.DfltPwr
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DfltPwr([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.CompPwr
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CompPwr([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.CPinPwr
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CPinPwr([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.NetKPwr
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743811)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void NetKPwr([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.DfltGnd
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743812)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DfltGnd([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.CompGnd
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743813)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CompGnd([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.CPinGnd
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743814)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CPinGnd([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.NetKGnd
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743815)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void NetKGnd([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.CompPbx
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743816)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CompPbx([global::System.Runtime.InteropServices.InAttribute()] bool pVal);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchPwrGnd.Search
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743817)]
        object Search {
            // Reading Search is itself the server call, so it runs every time the property is
            // touched, including from a debugger watch. The flag methods above return nothing and
            // this interface declares no getters for them, so the managed side cannot read back
            // which flags were passed. The result's runtime type depends on what the server puts
            // in the VARIANT, so check it before casting.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743817)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
