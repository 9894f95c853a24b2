/*
 * Declares a read-only COM interop interface for a DiffPairClassRef object, exposing its object
 * type, its owner, a validity flag, an id string and a string property lookup by name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("367718A3-031B-49AA-BE76-1A7335E19E54")]
    [TypeLibType(4160)]
    [ComImport]
    public interface IZDG_DiffPairClassRef : IZDG_ENetDBObject
    {
        /// <summary>
        /// ComAliasName records the type library alias, so the value is marshalled as the
        /// ZDG_ESCH_OBJECT_TYPE enum rather than a bare int.
        /// </summary>
        [ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        [DispId(1610743808)]
        ZDG_ESCH_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")][DispId(1610743808)] get; }
        IZDG_ESchObject Owner { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)][DispId(1610743809)] get; }
        bool isValid { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809344)] get; }
        string ObjectId { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809345)] get; }
        /// <summary>
        /// Metadata names this read-only indexer Property; it takes one string key and returns the
        /// matching value as a string.
        /// </summary>
        [IndexerName("Property")]
        string this[[In][MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002] { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610809346)] get; }
    }
}
