/*
 * Declares the COM interop view of one gate pin: a read-only pinid, its properties returned as a
 * VARIANT, and methods to add or delete a named string property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("CB3579ED-E43A-4B60-86D0-F6C971DB8AE9")]
    [TypeLibType(4288)]
    [ComImport]
    public interface IZDG_DEVGatePin
    {
        int pinid { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743808)] get; }
        object Properties { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)][DispId(1610743809)] get; }
        /// <summary>
        /// Name and value are passed as BSTRs; what happens when the name already exists is up to
        /// the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743810)]
        void addProperty([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string value);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743811)]
        void DeleteProperty([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
