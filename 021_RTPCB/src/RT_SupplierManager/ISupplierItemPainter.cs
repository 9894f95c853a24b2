/*
 * Two-method COM interface: Paint receives one supplier source relationship, and Clear takes no
 * arguments.
 */
using System;
using System.Runtime.InteropServices;
using RT_Supplier;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("616BF82E-51BF-49B7-A841-3385FF49AD8B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierItemPainter
    {
        void Clear();

        void Paint([MarshalAs(UnmanagedType.Interface)] ISupplierSourceRelationship argSupplierSourceRelationship);
    }
}
