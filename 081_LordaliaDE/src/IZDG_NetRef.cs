/*
 * Declares the managed view of a COM net-reference object. Through it, callers read a validity
 * flag, a string object id, string properties looked up by name, and pins and pin pairs with their
 * counts. Every member is a read-only getter that crosses into the native object through COM
 * interop, with slots laid out in declared order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [ComImport]
    [TypeLibType(4160)]
    [Guid("F4B600DC-A320-4C80-96F0-3EB8590F19AA")]
    public interface IZDG_NetRef : IZDG_ENetDBObject
    {
        [DispId(1610743808)]
        [ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType
        {
            [DispId(1610743808)]
            [return: ComAliasName("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610743809)]
        IZDG_ESchObject Owner
        {
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610809344)]
        bool isValid
        {
            [DispId(1610809344)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610809345)]
        string ObjectId
        {
            [DispId(1610809345)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// IndexerName exposes the accessor as get_Property, so C# reads a value as netRef[name].
        /// Both the key and the result cross as BSTRs.
        /// </summary>
        [IndexerName("Property")]
        [DispId(1610809346)]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002]
        {
            [DispId(1610809346)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// MarshalAs Struct returns a VARIANT unwrapped into object. Its runtime type depends on
        /// what the native side stores, so callers must check it before casting. PinPairs works the
        /// same way, while PinCount and PinPairCount are plain ints read by separate calls.
        /// </summary>
        [DispId(1610874880)]
        object Pins
        {
            [DispId(1610874880)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874881)]
        object PinPairs
        {
            [DispId(1610874881)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874882)]
        int PinCount
        {
            [DispId(1610874882)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        [DispId(1610874883)]
        int PinPairCount
        {
            [DispId(1610874883)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
