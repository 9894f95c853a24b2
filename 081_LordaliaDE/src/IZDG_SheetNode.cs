/*
 * Declares the COM view of a sheet node, bound by the .NET runtime to an unmanaged object at call
 * time, with no managed code behind it. A caller reads the node's identity, its numbering and its
 * owning circuit, and then walks its block nodes either through an enumeration object or one at a
 * time through the indexer, with BlockNodeCount giving how many there are.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// Dual means each member can be called through the vtable or by DispId through IDispatch;
    /// vtable slots follow declaration order, so the members must keep this order.
    /// </summary>
    [ComImport, Guid("0538A2EE-57D6-4A44-B14A-5531D16FA2ED"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_SheetNode : IZDG_Object
    {
        #region IZDG_Object Members

        /// <summary>
        /// Members inherited from IZDG_Object are declared again so that their slots come first,
        /// matching the unmanaged layout; they use the 0x6002 DispId range and the node's own
        /// members use 0x6003.
        /// </summary>
        [DispId(0x60020000)]
        IZDG_ObjectId ObjectId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.Interface)]get; }
        [DispId(0x60020001)]
        [ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]
        ZDG_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020001)][return: ComAliasName("Lordalia.DE.ZDG_OBJECT_TYPE")]get; }
        [DispId(0x60020002)]
        IZDG_Object Owner { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.Interface)]get; }

        #endregion

        /// <summary>
        /// The BSTR result is converted by the marshaller into a managed string.
        /// </summary>
        [DispId(0x60030000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030000)] [return: MarshalAs(UnmanagedType.BStr)]get; }
        [DispId(0x60030001)]
        int SheetNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030001)]get; }
        [DispId(0x60030002)]
        bool IsTop { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030002)]get; }
        [DispId(0x60030003)]
        bool HasInstance { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030003)]get; }
        [DispId(0x60030004)]
        IZDG_Circuit Circuit { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030004)] [return: MarshalAs(UnmanagedType.Interface)]get; }
        /// <summary>
        /// Returns an enumeration object as an interface pointer, as an alternative to indexing.
        /// </summary>
        [DispId(0x60030005)]
        IZDG_EnumObjects BlockNodes { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030005)] [return: MarshalAs(UnmanagedType.Interface)]get; }
        /// <summary>
        /// IndexerName exposes this indexer to other .NET languages as a property called BlockNode;
        /// the id is passed to the unmanaged getter unchanged.
        /// </summary>
        [DispId(0x60030006)]
        [IndexerName("BlockNode")]
        IZDG_BlockNode this[[In]int id] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030006)] [return: MarshalAs(UnmanagedType.Interface)]get; }
        [DispId(0x60030007)]
        int BlockNodeCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030007)]get; }
        [DispId(0x60030008)]
        string IdString { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030008)] [return: MarshalAs(UnmanagedType.BStr)]get; }
        [DispId(0x60030009)]
        string HierarchyIdString { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030009)] [return: MarshalAs(UnmanagedType.BStr)]get; }
    }
}
