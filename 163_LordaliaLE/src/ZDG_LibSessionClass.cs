/*
 * Declares the creatable COM class for a library session, which implements three interfaces and
 * exposes four methods. Two of the methods reset and add command-line argument strings, and two
 * launch an editor and return an IZDG_LibApplication. Constructing the class with new makes the
 * runtime create the COM object whose class identifier is the Guid attribute, and the extern
 * methods have no .NET body and forward to that object.
 */
namespace Lordalia.LE {
#pragma warning disable 1573, 1591
#region ZDG_LibSessionClass
[System.Runtime.InteropServices.ComImportAttribute()]
[System.Runtime.InteropServices.GuidAttribute("107289C2-279A-11D4-82F2-00E02932A7B8")]
[System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(2)))]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
public class ZDG_LibSessionClass : Lordalia.LE.IZDG_LibAppObject, ZDG_LibSession, Lordalia.LE.IZDG_LibLauncher {
    
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void ResetCmdLineArg();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void AddCmdLineArg([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrArg);
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    public virtual extern Lordalia.LE.IZDG_LibApplication LaunchSymbolEditor();
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
    public virtual extern Lordalia.LE.IZDG_LibApplication LaunchLibraryEditor();
}

#endregion

#pragma warning restore 1573, 1591
}
