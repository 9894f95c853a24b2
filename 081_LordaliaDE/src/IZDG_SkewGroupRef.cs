/*
 * Describes, as a COM interface, a skew group reference that is anchored on a base pin pair and
 * holds two sets of pin pairs: one of ENet pin pairs and one of differential pair pin pairs. Both
 * sets come back as VARIANTs marshalled to object, so callers must cast the result themselves. The
 * matching count properties report their sizes without fetching the sets. Every member is a
 * read-only getter that the runtime forwards to the unmanaged object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// Inherited members are redeclared at the top because a ComImport interface gets no vtable
    /// slots from the interfaces it extends. Their DispIds fall in the 0x6002 and 0x6003 ranges, so
    /// the skew group's own members start at 0x60040000, and reordering or removing any declaration
    /// shifts the vtable so that calls reach the wrong unmanaged method. The Property indexer takes
    /// a property name as a BSTR and returns its value as a BSTR.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0EF09366-C93F-4F16-A161-304B3F6BB5A2"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_SkewGroupRef : IZDG_ENetDBObject
    {
        #region IZDG_ENetDBObject Members

        /// <summary>
        /// Gets Object Type
        /// </summary>
        [DispId(0x60020000)]
        [ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020000)] [return: ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]get; }

        /// <summary>
        /// Gets Owner
        /// </summary>
        [DispId(0x60020001)]
        IZDG_ESchObject Owner { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.Interface)]get; }

        /// <summary>
        /// Gets IsValid
        /// </summary>
        [DispId(0x60030000)]
        bool isValid { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030000)]get; }

        /// <summary>
        /// Gets Object ID
        /// </summary>
        [DispId(0x60030001)]
        string ObjectId { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030001)] [return: MarshalAs(UnmanagedType.BStr)]get; }

        /// <summary>
        /// Gets property
        /// </summary>
        [DispId(0x60030002)]
        [IndexerName("Property")]
        string this[[MarshalAs(UnmanagedType.BStr), In]string __MIDL__IZDG_ENetDBObject0002] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030002)] [return: MarshalAs(UnmanagedType.BStr)]get; }

        #endregion

        /// <summary>
        /// BasePinPairの種類
        /// </summary>
        [DispId(0x60040000)]
        int BasePinPairType { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040000)]get; }
        /// <summary>
        /// 基準となるENetPinPairへのポインタ
        /// </summary>
        [DispId(0x60040001)]
        IZDG_ENetPinPairRef BaseENetPinPair { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040001)] [return: MarshalAs(UnmanagedType.Interface)]get; }
        /// <summary>
        /// 基準となる差動ペアのピンペアへのポインタ
        /// </summary>
        [DispId(0x60040002)]
        IZDG_DiffPairPinPairRef BaseDParPinPair { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040002)] [return: MarshalAs(UnmanagedType.Interface)]get; }
        /// <summary>
        /// 配索情報のペア取得
        /// </summary>
        [DispId(0x60040003)]
        object ENetPinPairs { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040003)] [return: MarshalAs(UnmanagedType.Struct)]get; }
        /// <summary>
        /// 差動ペアのペア取得
        /// </summary>
        [DispId(0x60040004)]
        object DParPinPairs { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040004)] [return: MarshalAs(UnmanagedType.Struct)]get; }
        /// <summary>
        /// 配索情報のペア数
        /// </summary>
        [DispId(0x60040005)]
        int ENetPinPairCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040005)]get; }
        /// <summary>
        /// 差動ペアのペア数
        /// </summary>
        [DispId(0x60040006)]
        int DParPinPairCount { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60040006)]get; }
    }
}
