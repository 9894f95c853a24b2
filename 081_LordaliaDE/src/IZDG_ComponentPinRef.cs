/*
 * Declares a COM dual interface through which managed code reads a pin reference held by a native
 * object: its net, a series-pin value, component-level property lookups and a passive flag, added
 * to what it inherits from IZDG_ENetDBObject. Each getter is an InternalCall stub, so the runtime
 * forwards the call to the native object by vtable slot or by DispId, and no managed body runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.DE {
    [ComImport]
    [Guid("4D5625FB-BBCF-425C-9D35-18FAB84C00EC")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_ComponentPinRef : IZDG_ENetDBObject {
        /// <summary>
        /// The inherited members are declared again with new because a ComImport interface does not
        /// take on its base interface's slots. The native vtable follows declaration order, so
        /// these five must stay first and in this order, and their DispIds must match the base.
        /// </summary>
        [DispId(1610743808)]
        [ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        new ZDG_ESCH_OBJECT_TYPE objectType { [return: ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get; }
        [DispId(1610743809)]
        new IZDG_ESchObject Owner { [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743809)]
            get; }
        [DispId(1610809344)]
        new bool isValid {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809344)]
            get; }
        [DispId(1610809345)]
        new string ObjectId { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809345)]
            get; }
        [IndexerName("Property")]
        [DispId(1610809346)]
        new string this[[MarshalAs(UnmanagedType.BStr), In] string __MIDL__IZDG_ENetDBObject0002] { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610809346)]
            get; }
        [DispId(1610874880)]
        IZDG_NetRef Net { [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874880)]
            get; }
        /// <summary>
        /// This is marshalled as a VARIANT, so the caller receives a boxed value, or null for an
        /// empty variant, and must cast it.
        /// </summary>
        [DispId(1610874881)]
        object ENetSeriesPin { [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874881)]
            get; }

        /// <summary>
        /// This is declared as a SpecialName method rather than an indexer because the interface
        /// already uses its one indexer, named Property, and a C# type cannot carry indexers under
        /// two names.
        /// </summary>
        [DispId(1610874882)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        string get_CmpProperty([In][MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ComponentPinRef0002);
        [DispId(1610874883)]
        string CmpObjectId { [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874883)]
            get; }
        [DispId(1610874884)]
        bool IsPassive {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874884)]
            get; }
    }
}
