/*
 * Declares a COM dual interface through which two methods each pass a property name, a property
 * value, a wildcard flag and an operator type to the server, one for connected components and one
 * for connected pins. The Search property then returns a VARIANT as a plain object. Every member
 * is forwarded by the runtime to the COM object by declaration order, and a failing HRESULT is
 * raised as an exception.
 */
using System.Runtime.InteropServices;

namespace Lordalia.LE {
    /// <summary>
    /// Lordalia.LE.IZDG_SrchByComp (cd8cbb92-70ab-4c51-8ee1-160743499632)
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x1040)]
    [global::System.Runtime.InteropServices.GuidAttribute("CD8CBB92-70AB-4C51-8EE1-160743499632")]
    [global::System.Runtime.InteropServices.ComImport()]
    public interface IZDG_SrchByComp {
        /// <summary>
        /// Lordalia.LE.IZDG_SrchByComp.SetConnectedComp
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetConnectedComp([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrPropName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrPropValue, [global::System.Runtime.InteropServices.InAttribute()] bool bWild, [global::System.Runtime.InteropServices.InAttribute()] _ZDG_OPERATOR_TYPE OperatorType);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchByComp.SetConnectedPin
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetConnectedPin([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrPropName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string bstrPropValue, [global::System.Runtime.InteropServices.InAttribute()] bool bWild, [global::System.Runtime.InteropServices.InAttribute()] _ZDG_OPERATOR_TYPE OperatorType);
        
        /// <summary>
        /// Lordalia.LE.IZDG_SrchByComp.Search
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        object Search {
            // Search is a property, so any read of it, including one made by a debugger watch or
            // by logging, makes a server call. The VARIANT arrives as an object whose runtime type
            // depends on what the server placed in it, so check that type before casting.
            [global::System.Runtime.InteropServices.DispIdAttribute(1610743810)]
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.Struct)]
            get;
        }
    }
}
